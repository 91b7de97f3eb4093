/*
 * When the player enters this trigger, the assigned block's Pushable is reset.
 */
using UnityEngine;

public class ResetBowRoomEntrance : MonoBehaviour
{
    public GameObject block;
    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
            block.GetComponent<Pushable>().Reset();
    }
}
