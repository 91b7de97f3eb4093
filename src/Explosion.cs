using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float bombDamage = 5;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("enemy"))
        {
            Debug.Log(collision.gameObject);
            // Every enemy-tagged collider must carry a Health component. Each trigger entry deals
            // bombDamage once.
            collision.gameObject.GetComponent<Health>().Damage(bombDamage);
        }
    }
}
