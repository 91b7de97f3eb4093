using UnityEngine;

/// <summary>
/// Until dropped, the item stays at the carrier with its collider off. EnemyHealth drops it when
/// the carrier dies.
/// </summary>
public class CarryItem : MonoBehaviour
{
    public GameObject item;
    public bool dropped;

    // Start is called before the first frame update
    void Start()
    {
        item.GetComponent<BoxCollider>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!dropped)
        {
            item.transform.position = transform.position;
        }
    }
}
