/*
 * Each frame turns this object's forward axis against the camera's view, upright with it,
 * defaulting to the main camera.
 */
using UnityEngine;
public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;
	private void Start()
	{
		if (this.m_Camera == null)
		{
			this.m_Camera = Camera.main;
		}
	}
	private void Update()
	{
		base.transform.LookAt(base.transform.position + this.m_Camera.transform.rotation * Vector3.back, this.m_Camera.transform.rotation * Vector3.up);
	}
}
