/*
 * Turns red and, when an object named "Ball" hits it, reports game over at the ball's position and
 * destroys the ball.
 */
using UnityEngine;

public class GA_ExampleFloor : MonoBehaviour
{
void Start()
	{
		renderer.material.color = new Color(1, 0, 0);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball"))
		{
			GA_ExampleHighScore.GameOver(collision.transform.position);
			Destroy(collision.gameObject);
		}
	}
}
