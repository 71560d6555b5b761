// Stand-in for the 2D Toolkit (tk2d) plug-in, not the real one: sprites, text meshes, the scroll area
// and the UI camera hold what the game's scripts set (sprite name, colour, text, scroll value); nothing
// is drawn.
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

public class tk2dButton : MonoBehaviour { }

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
	public Rect NativeScreenExtents = new Rect(-1.92f, -2.56f, 3.84f, 5.12f);

	public static tk2dCamera Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<tk2dCamera>();
			return instance;
		}
	}
}
