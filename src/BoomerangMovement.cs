using System.Collections;
using UnityEngine;

/// <summary>
/// Flies flight_dist the way its thrower faces and back, then hides. The player's boomerang applies
/// a hit enemy's WeaponEffects.
/// </summary>
public class BoomerangMovement : MonoBehaviour
{
    public GameObject thrower;
    public float flight_dist = 3f;
    public float movement_speed = 8f;
    public float stun_time = 2f;

    private bool flying;

    public IEnumerator throwBoomerang()
    {
        // A throw while it is out does nothing.
        if (flying)
        {
            yield break;
        }
        flying = true;
        transform.position = thrower.transform.position;
        Vector3 target = transform.position + thrower.GetComponent<GridMovement>().GetDirection() * flight_dist;
        gameObject.SetActive(true);

        while (transform.position != target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * movement_speed);
            yield return null;
        }
        // The thrower may have moved, so the way back follows it.
        while (transform.position != thrower.transform.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, thrower.transform.position, Time.deltaTime * movement_speed);
            yield return null;
        }

        gameObject.SetActive(false);
        flying = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        WeaponEffects effects = other.GetComponent<WeaponEffects>();
        if (CompareTag("boomerangWeapon") && other.CompareTag("enemy") && effects != null)
        {
            Health health = other.GetComponent<Health>();
            if (effects.BoomerangKill)
            {
                health.Damage(health.health);
            }
            else if (effects.BoomerangStun)
            {
                health.Stun(stun_time);
            }
        }
    }
}
