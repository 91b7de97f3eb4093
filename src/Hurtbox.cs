/*
 * When another collider enters this trigger, and on every physics step it stays inside, this hits
 * any enabled Hitbox on that object. It passes a knockback vector along the main axis of the
 * offset from this object to the other one.
 */
using UnityEngine;

public class Hurtbox : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        HurtboxTrigger(other);
    }

    private void OnTriggerStay(Collider other)
    {
        HurtboxTrigger(other);
    }
    void HurtboxTrigger(Collider other)
    {
        Hitbox other_hitbox = other.gameObject.GetComponent<Hitbox>();
        // A disabled Hitbox is skipped. GameController uses this to make the player invulnerable.
        if (other_hitbox && other_hitbox.enabled)
        {
			Vector2 knockbackVec;
            // Example: an offset of (3, -1) gives |3| > |-1|, so the knockback is (3, 0). A tie
            // goes to the y axis. The vector is not normalized.
            if (Mathf.Abs((other.transform.position - transform.position).x) > Mathf.Abs((other.transform.position - transform.position).y))
            {
				knockbackVec = new Vector2((other.transform.position - transform.position).x, 0);
            }
            else
            {
                knockbackVec = new Vector2(0, (other.transform.position - transform.position).y);
            }
            other_hitbox.OnHit(knockbackVec);
        }
    }
}
