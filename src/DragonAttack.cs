using UnityEngine;

/// <summary>
/// Every attack_interval seconds the fireballs leave the dragon toward the player, spread apart by
/// spread units at the player. Timed in Update, so disabling this pauses the attack.
/// </summary>
public class DragonAttack : MonoBehaviour
{
    public GameObject player;
    public GameObject[] fireballs;
    public float attack_interval = 3f;
    public float fireball_speed = 4f;
    public float spread = 1f;

    private float elapsed_time;

    // Update is called once per frame
    void Update()
    {
        elapsed_time += Time.deltaTime;
        if (elapsed_time > attack_interval)
        {
            elapsed_time = 0f;
            for (int i = 0; i < fireballs.Length; i++)
            {
                // The middle fireball aims at the player, the others above and below.
                Vector3 target = player.transform.position + Vector3.up * spread * (i - (fireballs.Length - 1) / 2f);
                fireballs[i].transform.position = transform.position;
                fireballs[i].SetActive(true);
                fireballs[i].GetComponent<Rigidbody>().velocity = (target - transform.position).normalized * fireball_speed;
            }
        }
    }
}
