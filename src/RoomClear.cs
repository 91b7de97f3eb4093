using UnityEngine;

public class RoomClear : MonoBehaviour
{
    public GameObject ItemToSpawn;
    public GameObject[] Enemies;
    public AudioClip room_clear_sound;

    private bool cleared;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroyed enemies compare as null, so the room clears once every entry is null. An empty
        // array clears on the first frame. This runs only once.
        if(!cleared && ItemToSpawn != null){
            foreach(GameObject e in Enemies){
                if(e != null){
                    return;
                }
            }
            cleared = true;
            ItemToSpawn.SetActive(true);
            AudioSource.PlayClipAtPoint(room_clear_sound, Camera.main.transform.position);
        }
        
    }
}
