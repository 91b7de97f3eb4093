using UnityEngine;

/// <summary>
/// The ray gun's beam stops at the first enemy or wall it meets, and takes over an enemy that has
/// MindControlMovement. PlayerAttack reads and clears hit and controlling.
/// </summary>
public class BeamHitDetector : MonoBehaviour
{
    public bool hit;
    public bool controlling;
    public GameObject controlledEnemy;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("enemy") || other.CompareTag("wall"))
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            gameObject.SetActive(false);

            MindControlMovement mc = other.GetComponent<MindControlMovement>();
            if (mc != null)
            {
                mc.startControl();
                controlling = true;
                controlledEnemy = other.gameObject;
            }
            hit = true;
        }
    }
}
