/*
 * Moves a spawned wallmaster through three waypoints and carries the player along if it grabs
 * them. A spawner starts Move as a coroutine, which steps toward each point at MovementSpeed units
 * per second. OnTriggerEnter sets the shared Captured and CapturedPlayer state, which
 * MoveCapturedPlayer and the end of Move then use. At the end of the route a captured player is
 * placed at a fixed spot with collider and attack turned back on, the camera is reset, and the
 * wallmaster destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallmasterMovement : Movement
{
    public float MovementSpeed = 1f;
    public GameObject cam;
    public AudioClip wallmaster_spawn_sound;

    private bool Captured;
    private GameObject CapturedPlayer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator Move(Vector3 first_pos, Vector3 second_pos, Vector3 third_pos)
    {
        // Each loop waits for exact equality; MoveTowards returns the target itself once it is
        // within one step, so the loop ends.
        while(transform.position != first_pos)
        {
            MoveCapturedPlayer(first_pos);
            transform.position = Vector3.MoveTowards(transform.position,
                first_pos, Time.deltaTime * MovementSpeed);
            yield return null;
        }

        while(transform.position != second_pos)
        {
            MoveCapturedPlayer(second_pos);
            transform.position = Vector3.MoveTowards(transform.position,
                second_pos, Time.deltaTime * MovementSpeed);
            yield return null;
        }

        while(transform.position != third_pos)
        {
            MoveCapturedPlayer(third_pos);
            transform.position = Vector3.MoveTowards(transform.position,
                third_pos, Time.deltaTime * MovementSpeed);
            yield return null;
        }

        if (Captured)
        {
            // The player is set to the fixed world point (40, 1, 0), and that point is passed to
            // setPos.
            CapturedPlayer.transform.position = new Vector3(40f, 1f, 0f);
            CapturedPlayer.GetComponent<ArrowKeyMovement>().setPos(CapturedPlayer.transform.position);
            CapturedPlayer.GetComponent<BoxCollider>().enabled = true;
            CapturedPlayer.GetComponent<PlayerAttack>().enabled = true;
            cam.GetComponent<CameraController>().ResetCam();
        }
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject);
        // only collide with player
        if (other.CompareTag("Player") && other.GetComponent<Hitbox>().enabled)
        {
            // A capture costs half a unit of health and turns off the player's BoxCollider and
            // PlayerAttack until Move reaches its end.
            other.gameObject.GetComponent<Health>().Damage(0.5f);
            Captured = true;
            CapturedPlayer = other.gameObject;
            CapturedPlayer.GetComponent<BoxCollider>().enabled = false;
            CapturedPlayer.GetComponent<PlayerAttack>().enabled = false;
            GetComponent<Animator>().SetBool("captured", true);
        }
    }

    private void MoveCapturedPlayer(Vector3 dest)
    {
        if (Captured)
        {
            // The player is placed one step from the wallmaster toward dest, which keeps it with
            // the wallmaster rather than on its own path.
            CapturedPlayer.transform.position = Vector3.MoveTowards(transform.position,
                dest, Time.deltaTime * MovementSpeed);
        }
    }
   
}
