using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Knockback : MonoBehaviour
{
	public float knockbackTime = 0.5f;
	public float knockbackSpeed = 5;

	/// <summary>
	/// Starts the push as a coroutine. Pushes started while one is running run at the same time.
	/// </summary>
	public void Knock(Vector2 direction)
	{
		StartCoroutine(CallKnock(direction));
	}

	/// <summary>
	/// Moves the object along direction for knockbackTime seconds with its Movement disabled. It
	/// stops early if a 0.5-long raycast ahead hits something, and copies each new position into
	/// RandomGridMovement.
	/// </summary>
	IEnumerator CallKnock(Vector2 direction)
	{
		
		GetComponent<Movement>().enabled = false;
		float t = 0;
		while(t < knockbackTime)
		{
			RaycastHit hit;
			if (Physics.Raycast(transform.position, direction, out hit, 0.5f))
			{
				break;
			}
            Debug.Log("here");
			// direction is not normalized, so a longer vector pushes farther per step.
			transform.position += (Vector3)direction * knockbackSpeed * Time.deltaTime;
			// This expects a RandomGridMovement on the same object and keeps its stored position
			// matched to the push.
			GetComponent<RandomGridMovement>().setPos(transform.position);
			yield return new WaitForFixedUpdate();
			t += Time.deltaTime;
		}
		// This runs after a full push and after an early stop alike.
		GetComponent<Movement>().enabled = true;

	}
}
