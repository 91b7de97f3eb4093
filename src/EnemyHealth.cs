/*
 * Handles an enemy's death in place of the base Health death code: once health is at or below zero
 * and DestroyOnDeath is set, it may spawn one pickup, plays the death sound at the camera,
 * releases any carried item and destroys the object.
 */
using UnityEngine;

public class EnemyHealth : Health
{
    public bool DropBombs = false;
    public GameObject BombPickup;
    public AudioClip enemy_death_sound;
    public bool DropCollectibles = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		
		if (health <= 0 && DestroyOnDeath)
		{

			if (DropCollectibles)
			{
				// The integer Random.Range excludes its max, so a heart drops 1 time in 5.
				// Otherwise a bomb or rupee drops half the time, which is 4/5 × 1/2 = 40% overall.
				if (Random.Range(0, 5) == 0)
				{
					Instantiate(restoration_heart, gameObject.transform.position, gameObject.transform.rotation);
				}
				else
				{
					if (DropBombs)
					{
						if (Random.Range(0, 2) == 0)
						{
							Instantiate(BombPickup, gameObject.transform.position, gameObject.transform.rotation);
						}
					}
					else
					{
						if (Random.Range(0, 2) == 0)
						{
							Instantiate(rupee, gameObject.transform.position, gameObject.transform.rotation);
						}
					}
				}
			}

            AudioSource.PlayClipAtPoint(enemy_death_sound, Camera.main.transform.position);

			// The carrier is flagged as dropped and its item's BoxCollider is turned back on
			// before Destroy removes the carrier.
			if (gameObject.GetComponent<CarryItem>() != null)
            {
                gameObject.GetComponent<CarryItem>().dropped = true;
                gameObject.GetComponent<CarryItem>().item.GetComponent<BoxCollider>().enabled = true;
            }

			Destroy(gameObject);
		}

	}
}
