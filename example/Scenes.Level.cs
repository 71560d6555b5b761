// A level's scene (each level's scene and the endless ones), built in code.
using UnityEngine;

public static partial class Scenes
{
	static void BuildLevel(string name)
	{
		Managers(3);
	}
}
