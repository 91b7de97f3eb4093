/*
 * When the player enters this trigger, it resets an optional pushable block and starts the
 * typewriter text if the Text is still empty. It then turns off the player's movement, animation
 * and attacks until the TypewriterEffect reports it has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnterOldRoomTrigger : MonoBehaviour
{
    public GameObject block;
    public Text text;

    private TypewriterEffect text_effect;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once here, because disableMovement polls it every frame.
        text_effect = text.GetComponent<TypewriterEffect>();    
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (block != null)
            {
                block.GetComponent<Pushable>().Reset();
            }
            
            // Typing starts only on an empty Text, so entering again while the message is shown
            // does not restart it. ExitOldManRoomTrigger calls Reset on this same component.
            if(text.GetComponent<Text>().text == "")
            {
                StartCoroutine(text_effect.Typewriter());
            }

            // This runs even when no typing was started. The player is then held only until
            // Finished first returns true.
            StartCoroutine(disableMovement(other.gameObject));
        }
    }

    IEnumerator disableMovement(GameObject player)
    {
        player.GetComponent<Movement>().enabled = false;
        player.GetComponent<Animator>().enabled = false;
        player.GetComponent<PlayerAttack>().enabled = false;

        // Checks once per frame. If Finished never returns true, the three components stay
        // disabled.
        while (!text_effect.Finished())
        {
            yield return null;
        }

        player.GetComponent<Movement>().enabled = true;
        player.GetComponent<Animator>().enabled = true;
        player.GetComponent<PlayerAttack>().enabled = true;
    }
}
