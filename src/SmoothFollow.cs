/*
 * Camera follow. On each LateUpdate it eases its yaw and height toward the target's, places itself
 * distance behind the target along that yaw, and looks at the target.
 */
using UnityEngine;


[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	//The target we are following
	public Transform target;
	//The distance in the x-z plane to the target
	public float distance;
	//the height relative to target that we will go to
	public float height;
	/// <summary>
	/// The damping values times Time.deltaTime are used as lerp fractions: with rotationDamping 3
	/// at 0.02 s per frame, the yaw closes 6% of the remaining gap each frame.
	/// </summary>
	public float heightDamping;
	public float rotationDamping;
	public SmoothFollow()
	{
		distance = 10.0f;
		height = 5.0f;
		heightDamping = 2.0f;
		rotationDamping = 3.0f;
	}
	
	public virtual void  LateUpdate()
	{
		if (!target)
			return;
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		currentRotationAngle = Mathf.LerpAngle( currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime );
		currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping * Time.deltaTime );
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// The rotation turns only around y, so backing off keeps the target's height until
		// position.y is replaced below.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
		transform.LookAt( target );
	}

	public virtual void  Main()
	{
	}
}
