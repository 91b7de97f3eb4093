using UnityEngine;

public class TargetHitDetection : MonoBehaviour
{

    public GameObject door;
    public GameObject new_door;
    private bool doorOpened = false;
    public AudioClip unlock_secret_sound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // The flag makes a second boomerang hit do nothing, so the unlock sound plays only once.
        if (other.gameObject.CompareTag("boomerangWeapon") && !doorOpened)
        {
            // The door is hidden, not destroyed, so it stays in the scene and can be shown again.
            door.gameObject.SetActive(false);
            AudioSource.PlayClipAtPoint(unlock_secret_sound, Camera.main.transform.position);
            doorOpened = true;
            
        }
    }
}
