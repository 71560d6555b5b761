/*
 * Each frame, in play mode and in the editor, pushes the same global shader values for _Dist,
 * _NearCurve and _FarCurve, plus _Curvature.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShaderManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
				
	}
	
	/// <summary>
	/// Read only while playing; in the editor _Curvature is always 0.0003.
	/// </summary>
	public static float Curvature = 0.0003f;

	// Update is called once per frame
	void Update ()
	{
		if (Application.isPlaying) {
			Shader.SetGlobalFloat ("_Dist", 0.03f);
			Shader.SetGlobalVector ("_NearCurve", new Vector4 (0, 10000, 10000, 0));
			Shader.SetGlobalVector ("_FarCurve", new Vector4 (0, -10000000, 10020.3f, 0));
			Shader.SetGlobalFloat ("_Curvature", Curvature);
		} else {
			Shader.SetGlobalFloat ("_Dist", 0.03f);
		Shader.SetGlobalVector ("_NearCurve", new Vector4 (0, 10000, 10000, 0));
			Shader.SetGlobalVector ("_FarCurve", new Vector4 (0, -10000000, 10020.3f, 0));
		Shader.SetGlobalFloat ("_Curvature", 0.0003f);
		}
	}
}
