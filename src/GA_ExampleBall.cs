/*
 * Moves the ball at a constant Speed: it launches nearly straight down with x drift in [-0.1, 0.1)
 * and is renormalised every frame.
 */
using UnityEngine;

public class GA_ExampleBall : MonoBehaviour
{
	public float Speed = 1.0f;
	
	void Start()
	{
		rigidbody.velocity = (new Vector3(Random.value * 0.2f - 0.1f, -1, 0)) * Speed;
	}
	
	void Update()
	{
		rigidbody.AddForce(Vector3.down*0.0001f);
		rigidbody.velocity = rigidbody.velocity.normalized * Speed;
	}
}
