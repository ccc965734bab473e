using UnityEngine;

/// <summary>
/// Attaching this script to a camera object will make the camera's viewport follow the specified target.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Calculate the new rect, if possible.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect with origin at bottom-left, so br.y is the bottom edge.
			// Corners at screen y 600 and 200 on an 800-pixel screen give y 0.25 and height 0.5.
			Rect sourceScreen = new Rect(
				tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// fullSize is the size at full screen height; a viewport half as tall gets half of it.
			float screenHeight = fullSize * sourceScreen.height;

			if (sourceScreen != mCam.rect) mCam.rect = sourceScreen;
			if (mCam.orthographicSize != screenHeight) mCam.orthographicSize = screenHeight;
		}
	}
}
