/*
 * Makes a block that slides one unit away from whoever pushes it, after an arrow key has been held
 * while the pusher stays in its trigger for longer than push_time. In normal mode only the Player
 * can push it; with enemyPushableOnly, only an "enemy" that has MindControlMovement can. The block
 * moves at the pusher's movement_speed, and if isTrigger is set, arriving hides the door and
 * spawns new_door in its place. It moves once, then stays fixed until Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pushable : MonoBehaviour
{

    public float push_time = 1.0f;
    public GameObject door;
    public GameObject new_door;
    public bool isTrigger;
    public AudioClip unlock_secret_sound;
    public bool enemyPushableOnly;

    /// <summary>
    /// Accumulates fixedDeltaTime for each OnTriggerStay call while the push is held.
    /// </summary>
    private float elapsed_time;
    
    /// <summary>
    /// Set to false when a push starts and set to true again only by Reset.
    /// </summary>
    private bool movable;

    private Vector3 original_pos;
    private GameObject new_door_instance;
    void Start()
    {    
        elapsed_time = 0.0f;
        movable = true;
        original_pos = transform.position;
    }

    private void OnTriggerStay(Collider other) {
        if(movable){
            if(enemyPushableOnly ){
                if(other.CompareTag("enemy") && other.GetComponent<MindControlMovement>() != null){
                    // Arrow-key input also gates the enemy push, and in this mode releasing the
                    // keys does not reset elapsed_time.
                    if(TryingToMove()){
                        elapsed_time += Time.fixedDeltaTime;
                        if (elapsed_time > push_time)
                        {
                            movable = false;
                            elapsed_time = 0.0f;

                            Vector3 dir = pushDirection(other);

                            MindControlMovement cc = other.GetComponent<MindControlMovement>();
                            float movement_speed = cc.movement_speed;

                            StartCoroutine(MoveBlock(transform.position + dir, movement_speed));
                            
                        }
                    }
                }
            }
            else if(other.CompareTag("Player") && TryingToMove()){
                elapsed_time += Time.fixedDeltaTime;
                if (elapsed_time > push_time)
                {
                    movable = false;
                    elapsed_time = 0.0f;

                    Vector3 dir = pushDirection(other);

                    ArrowKeyMovement cc = other.GetComponent<ArrowKeyMovement>();
                    float movement_speed = cc.movement_speed;

                    StartCoroutine(MoveBlock(transform.position + dir, movement_speed));
                    
                }
            }
            else {
                // Reached in player mode when the player isn't holding an arrow key or when any
                // other collider is in the trigger, so the hold must be unbroken.
                elapsed_time = 0f;
            }
        }
    }


    IEnumerator MoveBlock(Vector3 new_pos, float speed) {
        while(transform.position != new_pos){
            // MoveTowards never overshoots, so the position eventually equals new_pos exactly and
            // the loop ends.
            transform.position = Vector3.MoveTowards(transform.position, new_pos, Time.deltaTime * speed);
            yield return null;
        }

        if(isTrigger){
            Trigger();
        }
    }

    /// <summary>
    /// Picks the axis along which the block is farther from the pusher and returns a unit step away
    /// from the pusher on that axis. For example, with the block at (3, 2) and the player at (2,
    /// 2.2), the distance is (1, -0.2), so the step is (1, 0, 0). On a tie the y axis is used.
    /// </summary>
    private Vector3 pushDirection(Collider other){
        Vector3 distance = transform.position - other.transform.position;
        Vector3 dir = Vector3.zero;
        if(Mathf.Abs(distance.x) > Mathf.Abs(distance.y)){
            dir = new Vector3(Mathf.Sign(distance.x) * (distance.x/distance.x), 0.0f, 0.0f);
        }
        else {
            dir = new Vector3(0.0f, Mathf.Sign(distance.y) * (distance.y/distance.y), 0.0f);
        }
        return dir;
    }

    private void OnTriggerExit(Collider other) {
        if(other.CompareTag("Player") && !enemyPushableOnly){
            elapsed_time = 0;    
        }
        else if(other.CompareTag("enemy") && enemyPushableOnly){
            elapsed_time = 0;
        }
            
        
    }

    private bool TryingToMove(){
        return ((Input.GetKeyDown(KeyCode.UpArrow)) || (Input.GetKey(KeyCode.UpArrow))) 
        || ((Input.GetKeyDown(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.DownArrow))) 
        || ((Input.GetKeyDown(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.LeftArrow))) 
        || ((Input.GetKeyDown(KeyCode.RightArrow)) || (Input.GetKey(KeyCode.RightArrow)));
    }
     
     private void Trigger(){
        if(door != null){
            door.gameObject.SetActive(false);
        }
        if(new_door != null){
            // The new door takes the old door's position and rotation, and the instance is kept so
            // Reset can remove it.
            new_door_instance = Instantiate(new_door, door.transform.position, door.transform.rotation);
        }
        AudioSource.PlayClipAtPoint(unlock_secret_sound, Camera.main.transform.position);
    }

    /// <summary>
    /// Puts the block back, closes its door again, removes the new door and allows one more push.
    /// </summary>
    public void Reset(){
        // The door is reopened only for trigger blocks.
        if(isTrigger && door != null){
            door.gameObject.SetActive(true);
        }
        if(new_door_instance != null){
            Destroy(new_door_instance);
        }
        transform.position = original_pos;
        movable = true;
    }
}
