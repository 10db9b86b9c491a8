/*
 * Steers a body sideways from the Horizontal input axis by an instant, clamped velocity change.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour
{
	public float Speed = 1.0f;
	public float MaxVelocityChange = 10.0f;
	
	void Update()
	{
		Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
		targetVelocity *= Speed;

		Vector3 velocity = rigidbody.velocity;
		Vector3 velocityChange = (targetVelocity - velocity);
		
		// Only x changes: a target of 10 against a current -5 gives 15, which the default limit
		// clamps to 10.
		velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
		velocityChange.y = 0;
		velocityChange.z = 0;
		
		rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
	}
}
