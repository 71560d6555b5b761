/*
 * Lets a Face or Phrase button pass clicks to the scene's SayingGameManager unless locked; Start
 * sets its index and tag from its place in the hierarchy, and each enable unlocks it and whitens
 * its icon.
 */
using UnityEngine;

public class SayingsButton : MonoBehaviour
{
    private int _index;
    private SayingGameManager _manager;

    public tk2dSprite connectionIcon;
    public int matchingIndex;
    public int Index
    {
        get
        {
            return _index;
        }
    }
    public bool Locked { get; set; }

    private void Start()
    {
        // Index is the position among siblings, so reordering children changes it.
        _index = transform.GetSiblingIndex();
        _manager = FindObjectOfType<SayingGameManager>();

        // Any parent not named exactly "Faces" makes this a Phrase.
        if (transform.parent.name == "Faces")
        {
            tag = "Face";
        }
        else
        {
            tag = "Phrase";
        }
    }

    public void OnClick()
    {
        if (Locked)
            return;

        _manager.SetButton(this);
    }
    public void Reset()
    {
        Locked = false;
        connectionIcon.color = Color.white;
    }

    void OnEnable()
    {
        Reset();
    }
}
