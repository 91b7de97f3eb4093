/*
 * Tracks an object's health and handles death, damage, healing and stuns. Start records the
 * starting value as max_health. Update destroys the object once health is at or below zero with
 * DestroyOnDeath set, and may drop a heart or rupee for objects tagged enemy. For the player,
 * Update repeats a low-health sound at most every 0.3 s. Damage subtracts health, and for an enemy
 * that survives it plays a sound and flashes the sprite red.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Health : MonoBehaviour
{
    public float health;
    public bool DestroyOnDeath;
    public GameObject restoration_heart;
    public GameObject rupee;
    public AudioClip damage_sound;
    public AudioClip low_health_sound;


    /// <summary>
    /// max_health is the value health had at Start. GetMaxHealth returns it, and Heal does not
    /// limit health to it.
    /// </summary>
    private float max_health;
    private bool soundPlaying;

    // Start is called before the first frame update
    void Start()
    {
        max_health = health;
    }

    void Update()
    {
        if (health <= 0 && DestroyOnDeath)//so we can get a death animation
        {
            if(gameObject.tag == "enemy")
            {
                // A heart drops 1 time in 5. Otherwise a rupee drops half the time, which is 40%
                // overall.
                if (Random.Range(0, 5) == 0)
                {
                    Instantiate(restoration_heart, gameObject.transform.position, gameObject.transform.rotation);
                }
                else
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        Instantiate(rupee, gameObject.transform.position, gameObject.transform.rotation);
                    }
                }
            }

            Destroy(gameObject);
            // Returning here skips the low-health check for an object that is being destroyed.
            return;
        }

		// soundPlaying blocks repeats until delayNextSound clears it 0.3 s later. The warning
		// therefore loops while the player's health stays at or below 1.
		if (health <= 1 && gameObject.CompareTag("Player") && !soundPlaying)
		{
			soundPlaying = true;
			AudioSource.PlayClipAtPoint(low_health_sound,
				Camera.main.transform.position);
			StartCoroutine(delayNextSound());
		}
	}

    public float GetMaxHealth()
    {
        return max_health;
    }

    public void Damage(float damage)
    {
        // There is no lower bound, so health can go negative. The death check uses at or below
        // zero.
        health -= damage;
		
		if (gameObject.tag == "enemy" && health > 0)
		{
			if (damage_sound != null)
			{
				AudioSource.PlayClipAtPoint(damage_sound,
					Camera.main.transform.position);
			}
			// A killing hit gets no sound or flash, because the death handling in Update takes
			// over.
			StartCoroutine(FlashRed());
		}
    }

    public void Heal(float heal_amt)
    {
        health += heal_amt;
    }

	IEnumerator FlashRed()
	{
		gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        yield return new WaitForSeconds(0.2f);
        // The colour is set to white after the flash, not back to whatever colour the sprite had
        // before.
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
	}

	IEnumerator delayNextSound()
	{
		yield return new WaitForSeconds(0.3f);
		soundPlaying = false;
	}

	IEnumerator StunAction(float StunTime)
	{
		Movement movement = GetComponent<Movement>();
		// If stuns overlap, the first one to end turns Movement back on while later ones are still
		// counting.
		movement.enabled = false;
		yield return new WaitForSeconds(StunTime);
		movement.enabled = true;
	}

	public void Stun(float StunTime)
	{
		StartCoroutine(StunAction(StunTime));
	}


}
