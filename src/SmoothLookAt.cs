/*
 * Orbits this transform around target like a touch-driven camera. Update turns a one-finger drag
 * into yaw x and pitch y, and records the last drag direction in the left/right flags. LateUpdate
 * then adds a steady yaw drift, applies scroll-wheel and two-finger pinch zoom, clamps distance
 * and pitch, and places the transform distanceCurrent behind target along the resulting rotation.
 * Start seeds the angles from the current rotation and snapshots the accelerometer for
 * getAccelerometer.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt : MonoBehaviour
{

	public Transform target;
	public float distanceMin = 10f;
	public float distanceMax = 15f;
	public float distanceInitial = 12.5f;
	public float scrollSpeed = 1.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -40;
	public int yMaxLimit = 80;
	private float x;
	private float y;
	private float distanceCurrent;
	public float startTime;
	public Vector2 startPos;
	public bool left;
	public bool right;
	public bool upperLeft;
	public bool upperRight;
	
	public Matrix4x4 calibrationMatrix;
	
	public void Start()
	{
		calibrateAccelerometer();
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		distanceCurrent = distanceInitial;
		if(rigidbody){
			rigidbody.freezeRotation=true;
		}
	}
 
	public void Update()
	{
		if(Input.touchCount>0){
			Touch touch = Input.touches[0];
			switch (touch.phase) {
				case TouchPhase.Began:
			// record the start position
					startPos = touch.position;
					break;
				case TouchPhase.Moved:
					if(Mathf.Sign(touch.position.x - startPos.x)>0)
					{
					// The offset is measured from where the touch began, not from the previous
					// frame, so it is added again on every Moved frame: a finger held 180 px right
					// of its start adds 2 degrees of yaw per frame.
					x+= (touch.position.x - startPos.x)/90;
						right = true;
						left = false;
					
					}
					else if(Mathf.Sign(touch.position.x - startPos.x)<0)
					{
						x+= (touch.position.x - startPos.x)/90;
						left = true;
						right = false;
					}
					if(Mathf.Sign(touch.position.y - startPos.y)>0)
					{
					       y-= (touch.position.y - startPos.y)/90;

						   upperRight = true;
						   upperLeft = false;
					}
					else if(Mathf.Sign(touch.position.y - startPos.y)<0)
					{
					      y-= (touch.position.y - startPos.y)/90;			
					      upperLeft = true;
						  upperRight = false;
					}
					break;
			}
		}
	}
 
	public void LateUpdate()
	{
		if (target)
		{
			// Once a drag has set right or left, the camera keeps drifting 0.7 degrees per frame
			// in that direction; before any horizontal drag it drifts by -0.3 instead.
			if(right)
			{
				x+=0.7f;
			}
			else if(left)
			{
				x-=0.7f;
			}
			else
			{
				x-=0.3f;
			}
			distanceCurrent -= Input.GetAxis ("Mouse ScrollWheel")*scrollSpeed;
			if(Input.touchCount>1)
			{
				 // Store both touches.
         			Touch touchZero = Input.GetTouch(0);
        			Touch touchOne  = Input.GetTouch(1);
				 // Find the position in the previous frame of each touch.
        			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
 
        			 // Find the magnitude of the vector (the distance) between the touches in each frame.
        			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
 
        			// Find the difference in the distances between each frame.
        			float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;
				 // Spreading the fingers 20 px further apart moves the camera 10 units closer,
				 // before the clamp below limits it to distanceMin..distanceMax.
				 distanceCurrent-=deltaMagnitudeDiff/2;
			}
			distanceCurrent = Mathf.Clamp(distanceCurrent,distanceMin,distanceMax);
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler (y, x, 0);
			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distanceCurrent) + target.position;
			transform.rotation = rotation;
			transform.position = position;
		}
	}
 
	/// <summary>
	/// Wraps by 360 at most once and then clamps, so 370 becomes 10 and stays inside -40..80.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
		angle+= 360;
		if (angle > 360)
		angle-= 360;
		return Mathf.Clamp (angle, min, max);
	}
	public void calibrateAccelerometer()
	{
		Vector3 force = iPhoneInput.acceleration;
		// Inverting the rotation that takes -Z to the start-up acceleration lets getAccelerometer
		// express later readings relative to that starting pose.
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3 (0.0f, 0.0f, -1.0f), force);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1,1,1));
		calibrationMatrix = matrix.inverse;
	}
	public Vector3 getAccelerometer(Vector3 accelerator)
	{
		return calibrationMatrix.MultiplyVector(accelerator);
	}
}
