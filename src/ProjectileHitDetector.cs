/*
 * Applies a projectile's damage on trigger contact, choosing targets by Friendly: friendly ones
 * hit objects tagged "enemy", others hit "Player". Sword and arrow hits on an enemy either stun it
 * or knock it back. Each handled hit stops the Rigidbody and deactivates the object instead of
 * destroying it.
 */
using UnityEngine;

public class ProjectileHitDetector : MonoBehaviour {
    public float projDamage;
    public Vector2 attack_dir = Vector2.zero;
    public bool hit = false;
    Rigidbody rb;
    public bool Friendly = true;

    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.CompareTag("enemy") && Friendly) {
            Debug.Log(collision.gameObject);
            collision.gameObject.GetComponent<Health>().Damage(projDamage);

            Knockback KB = collision.gameObject.GetComponent<Knockback>();
            // Stays infinite when the enemy has no GridMovement, so the stun branch cannot match
            // and knockback is tried instead.
            var dot = float.PositiveInfinity;
            if (collision.gameObject.GetComponent<GridMovement>() != null) {
                dot = Vector2.Dot(attack_dir, collision.gameObject.GetComponent<GridMovement>().GetDirection());
            }
            Debug.Log(dot);

            // A zero dot means the enemy moves perpendicular to the attack: attack_dir (1,0)
            // against direction (0,1) stuns for 1, while direction (1,0) gives 1 and knockback.
            if ((CompareTag("sword") || CompareTag("arrow")) && dot == 0) {
                collision.gameObject.GetComponent<Health>().Stun(1f);
            }
            else if (KB != null) {
                if (CompareTag("sword") || CompareTag("arrow")) {
                    Debug.Log("knockback");
                    KB.Knock(attack_dir);
                }
            }

            rb.velocity = Vector3.zero;
            hit = true;

            gameObject.SetActive(false);
        }
        else if (collision.gameObject.CompareTag("Player") && !Friendly) {
            collision.gameObject.GetComponent<Health>().Damage(projDamage);
            rb.velocity = Vector3.zero;

            gameObject.SetActive(false);
        }

        // Checked after the target branches, so a sword also stops on walls.
        if (gameObject.CompareTag("sword") && collision.gameObject.CompareTag("wall")) {
            rb.velocity = Vector3.zero;
            hit = true;

            gameObject.SetActive(false);
        }
    }
}
