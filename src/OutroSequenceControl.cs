/*
 * Stages the end-of-run outro. Start clones the selected character, and when enabled the other
 * two, onto placeholder objects. Update plays the outro animation once startOutro has been called.
 * Clones come from StaticData prefabs with gameplay components switched off and
 * OutroSequencePlayerControl switched on. The Play methods forward per-slot animation calls to
 * those clones. When the animation begins, IntroManager is told to start its outro half a second
 * before the animation length runs out.
 */
using UnityEngine;
using InfiniteRunner.Player;
using InfiniteRunner.Game;

public class OutroSequenceControl : MonoBehaviour 
{
	public Animation animation;
	public Camera camera;

	public float startDelay;
	public float length = 1.0f;

	public bool isSuccess = true;

	public bool userOtherPlayer1 = true;
	public bool userOtherPlayer2 = true;

	public GameObject playerObject;
	public GameObject biker1Object;
	public GameObject biker2Object;
	
	private GameObject playerObjectC;
	private GameObject biker1ObjectC;
	private GameObject biker2ObjectC;
	
	private float timer;

	private bool playing;

	private bool started;
	
	// Use this for initialization
	void Start () 
	{
		timer = 0;
		
		int character = DataManager.instance.GetSelectedCharacter();
		
		// The other two characters fill the biker slots: selection 0 gives 1 and 2, selection 1
		// gives 0 and 2, and selection 2 gives 1 and 0. Any other value leaves both at 0.
		int biker1 = 0;
		int biker2 = 0;
		if (character == 0)
		{
			biker1 = 1;
			biker2 = 2;
		}
		if (character == 1)
		{
			biker1 = 0;
			biker2 = 2;
		}
		if (character == 2)
		{
			biker1 = 1;
			biker2 = 0;
		}
		
		// The placeholder meshes are hidden; they serve only as parents that position the clones.
		playerObject.GetComponent<MeshRenderer>().enabled = false;
		biker1Object.GetComponent<MeshRenderer>().enabled = false;
		biker2Object.GetComponent<MeshRenderer>().enabled = false;
		
		// add character to sceen
		GameObject characterPrefab = StaticData.instance.GetCharacterPrefab(character);
		// The prefab is set up before Instantiate so the clone starts with gameplay control off
		// and outro control on. It is then restored so later uses of the prefab are unaffected.
		characterPrefab.GetComponent<PlayerController>().enabled = false;
		characterPrefab.GetComponent<PlayerAnimation>().enabled = false;
		characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = true;
		playerObjectC = Instantiate(characterPrefab) as GameObject;
		
		characterPrefab.GetComponent<PlayerController>().enabled = true;
		characterPrefab.GetComponent<PlayerAnimation>().enabled = true;
		characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = false;
		
		if (userOtherPlayer1)
		{
			characterPrefab = StaticData.instance.GetCharacterPrefab(biker1);
			characterPrefab.GetComponent<PlayerController>().enabled = false;
			characterPrefab.GetComponent<PlayerAnimation>().enabled = false;
			characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = true;
			biker1ObjectC = Instantiate(characterPrefab) as GameObject;
			
			characterPrefab.GetComponent<PlayerController>().enabled = true;
			characterPrefab.GetComponent<PlayerAnimation>().enabled = true;
			characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = false;
			
			biker1ObjectC.transform.parent = biker1Object.transform;
			biker1ObjectC.transform.localPosition = Vector3.zero;
			biker1ObjectC.transform.localRotation = Quaternion.identity;
		}
		
		if (userOtherPlayer2)
		{
			characterPrefab = StaticData.instance.GetCharacterPrefab(biker2);
			characterPrefab.GetComponent<PlayerController>().enabled = false;
			characterPrefab.GetComponent<PlayerAnimation>().enabled = false;
			characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = true;
			biker2ObjectC = Instantiate(characterPrefab) as GameObject;
			
			characterPrefab.GetComponent<PlayerController>().enabled = true;
			characterPrefab.GetComponent<PlayerAnimation>().enabled = true;
			characterPrefab.GetComponent<OutroSequencePlayerControl>().enabled = false;
			
			biker2ObjectC.transform.parent = biker2Object.transform;
			biker2ObjectC.transform.localPosition = Vector3.zero;
			biker2ObjectC.transform.localRotation = Quaternion.identity;
		}
		
		playerObjectC.transform.parent = playerObject.transform;
		playerObjectC.transform.localPosition = Vector3.zero;
		playerObjectC.transform.localRotation = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (started)
		{
			timer += Time.deltaTime;
			
			// Once the delay passes, the animation plays with ClampForever so it holds its last
			// frame.
			if (playing == false && timer > startDelay)
			{
				playing = true;

				animation.wrapMode = WrapMode.ClampForever;

				animation.Play();

				if (isSuccess)
				{
					// IntroManager gets length minus 0.5 as its delay, e.g. 0.5 for the default
					// length of 1. A failed Endless run still uses the success outro.
					IntroManager.instance.startOutroSuccess(length - 0.5f);
				}
				else
				{
					if (GameManager.instance.gaimAim == GameAim.Endless)
					{
						IntroManager.instance.startOutroSuccess(length - 0.5f);
					}
					else
					{
						IntroManager.instance.startOutroFailure(length - 0.5f);
					}
				}
			}
			else
			{
				// The camera is enabled on every started frame except the one where playback
				// begins.
				camera.enabled = true;
			}

			// Playback stops once the timer passes startDelay plus length.
			if (playing&& timer > startDelay + length)
			{
				playing = false;
				started = false;
				animation.Stop();
			}
		}
	}

	public void startOutro()
	{
		started = true;
	}

	/// <summary>
	/// Slot 0 is the player clone and slots 1 and 2 are the biker clones; these are slots, not
	/// character IDs. Other values give null, and the Play methods call straight through on the
	/// result, so they need a slot whose clone was created.
	/// </summary>
	OutroSequencePlayerControl getAnimationForCharacter(int character)
	{
		if (character == 0)
		{
			return playerObjectC.GetComponent<OutroSequencePlayerControl>();
		}
		
		if (character == 1)
		{
			return biker1ObjectC.GetComponent<OutroSequencePlayerControl>();
		}
		
		if (character == 2)
		{
			return biker2ObjectC.GetComponent<OutroSequencePlayerControl>();
		}

		return null;
	}

	public void PlayIdle(int character)
	{
		getAnimationForCharacter(character).PlayIdle();
	}

	public void PlayRun(int character)
	{
		getAnimationForCharacter(character).PlayRun();
	}

	public void PlayTurnAndStop(int character)
	{
		getAnimationForCharacter(character).PlayTurnAndStop();
	}

	public void PlayTurnAndShake(int character)
	{
		getAnimationForCharacter(character).PlayTurnAndShake();
	}

	public void PlayTurnAndShrug(int character)
	{
		getAnimationForCharacter(character).PlayTurnAndShrug();
	}

	public void PlaySlipping(int character)
	{
		getAnimationForCharacter(character).PlaySlipping();
	}
}
