/*
 * Lets a one-finger drag inside a central screen area orbit the camera around target at a fixed
 * distance, turning yaw and clamped pitch into a rotation and placing the camera behind it.
 * Dragging works only while the static touchEnable is set through Enable_Touch and Disable_Touch.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {


	public static MoveCamera instance = null;
	public Transform target;

	public float distance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	public float distanceMin = 10.5f;
	public float distanceMax = 15f;

	/// <summary>
	/// Screen pixels from the bottom-left: it starts two sixths across and two fifths up and spans
	/// three sixths by three fifths. It is computed once, when the component is created.
	/// </summary>
	Rect cameraRotateRect = new Rect ((Screen.width/6)*2, (Screen.height/5)*2, (Screen.width/6)*3, (Screen.height/5)*3); 

	private Rigidbody rigidbody;

	float x = 0.0f;
	float y = 0.0f;
	/// <summary>
	/// Set when a touch begins inside the area and cleared when it ends or is cancelled, so drags
	/// that start outside the area are ignored.
	/// </summary>
	bool touchable;
	static bool touchEnable;
	void Start () 
	{
		instance = this;
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		rigidbody = GetComponent<Rigidbody>();

		// Make the rigid body not change rotation
		if (rigidbody != null)
		{
			rigidbody.freezeRotation = true;
		}
	}

	void LateUpdate()
	{
		if (target && touchEnable) 
		{
			if (Input.touchCount > 0) 
			{
				if (cameraRotateRect.Contains (Input.GetTouch (0).position)) 
				{
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						touchable = true;
					}
				}
			}
			if (touchable) 
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved) 
				{
					if (cameraRotateRect.Contains (Input.GetTouch (0).position)) {
						Vector2 deltaPosition = Input.GetTouch (0).deltaPosition;
						// deltaPosition is in pixels, so a drag the width of the screen turns xSpeed
						// degrees and one its height ySpeed. Y is negated, so dragging up lowers the pitch.
						x += deltaPosition.x * xSpeed / Screen.width;
						y +=  -deltaPosition.y * ySpeed / Screen.height;
						y = ClampAngle (y, yMinLimit, yMaxLimit);
						Quaternion rotation = Quaternion.Euler (y, x, 0);
						// Places the camera distance units back along its own forward axis from
						// target.
						Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
						Vector3 position = rotation * negDistance + target.position;
						transform.rotation = rotation;
						transform.position = position;
					}
				}
			}

			if (touchable) 
			{
				if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {

					touchable = false;
				}
			}
		}
	}

	public void Enable_Touch()
	{
		touchEnable = true;
	}

	public void Disable_Touch()
	{
		touchEnable = false;
	}
	/// <summary>
	/// Wraps by one turn before clamping; 370 becomes 10 and stays 10 within -20 to 80, while 100
	/// clamps to 80.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
