/*
 * Stops and hides this fireball when it touches the player, a wall, or a block showing the statue
 * sprite. Any other object, including other blocks, lets it pass through.
 */
using UnityEngine;

public class FireballHitDetection : MonoBehaviour
{
    public float fireDamage = 1;
    public Sprite statue;

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("wall"))
        {
            // Velocity is zeroed before deactivating, so no motion is left on the body if it is
            // activated again.
            rb.velocity = Vector3.zero;
            gameObject.SetActive(false);
        }
        else if (other.gameObject.CompareTag("block"))
        {
            // This compares sprite references, so only a block using the exact asset assigned to
            // statue stops the fireball.
            if (other.gameObject.GetComponent<SpriteRenderer>().sprite == statue)
            {
                rb.velocity = Vector3.zero;
                gameObject.SetActive(false);
            }
        }
    }
}
