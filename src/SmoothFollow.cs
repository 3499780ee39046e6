using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	private Transform target;
	
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    public bool shouldTrack;
    
	/// <summary>
	/// Runs in LateUpdate so the ball has already moved this frame before the camera follows it.
	/// </summary>
	void LateUpdate () {

		// Looked up by tag every frame. If no "Shadow_Ball" object exists, .transform throws.
		target = GameObject.FindGameObjectWithTag("Shadow_Ball").transform;
	
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damping times deltaTime is the lerp fraction: rotationDamping 3 at 60 fps closes 0.05 of
		// the remaining gap per frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		// Place the camera distance units behind the target along the damped yaw, then replace its
		// height with the damped height.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target, Vector3.up);
		
	}
	
	void  Start (){}
	
	void  Update (){}
}
