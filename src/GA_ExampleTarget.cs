/*
 * Spins a yellow target; a ball hit scores 10 points and turns it green for half a second.
 */
using UnityEngine;
using System.Collections;

public class GA_ExampleTarget : MonoBehaviour
{
	public float SpinSpeed = 0.5f;
	
	void Start()
	{
		renderer.material.color = Color.yellow;
	}
	
	private bool _hit = false;

	void Update()
	{
		if (!_hit)
			rigidbody.AddTorque(Vector3.forward * SpinSpeed);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.Equals("Ball") && !_hit)
		{
			GA_ExampleHighScore.AddScore(10, gameObject.name, collision.transform.position);
			
			StartCoroutine(FlashColor(0.5f));
		}
	}

	IEnumerator FlashColor(float duration)
	{
		// _hit blocks further scoring and torque while the flash runs, so repeated contacts within
		// 0.5 s score only once.
		_hit = true;
		renderer.material.color = new Color(0, 1, 0);

		yield return new WaitForSeconds(duration);
		
		_hit = false;
		renderer.material.color = Color.yellow;
	}
}
