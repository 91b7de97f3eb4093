/*
 * Calls Reset on the TypewriterEffect of the assigned Text whenever an object tagged Player enters
 * this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitOldManRoomTrigger : MonoBehaviour
{
    public Text text;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            text.GetComponent<TypewriterEffect>().Reset();
        }
    }
}
