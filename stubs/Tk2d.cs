// Stand-in for the 2D Toolkit (tk2d) plug-in, not the real one: sprites, text meshes, the scroll area
// and the UI camera hold what the game's scripts set (sprite name, colour, text, scroll value); a
// button sends its message when tapped; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>The name of the sprite shown (the art itself is not here).</summary>
	public string spriteName = "";

	public bool SetSprite(string spriteName)
	{
		this.spriteName = spriteName;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

/// <summary>A button: a tap on it sends its message to the target object, with the button as the argument.</summary>
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	/// <summary>The host's tap on the button's object.</summary>
	public void OnClick()
	{
		targetObject.SendMessage(messageName, this);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength { get; set; }
	public float Value { get; set; }
}

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera instance;

	/// <summary>The screen in world units: 3.84 wide, the width the game's panels were laid out for.</summary>
	public Rect ScreenExtents = new Rect(-1.92f, -2.56f, 3.84f, 5.12f);

	public static tk2dCamera Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<tk2dCamera>();
			return instance;
		}
	}
}
