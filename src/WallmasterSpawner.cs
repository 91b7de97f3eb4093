/*
 * Spawns wallmasters while the player stays in this trigger, one each time time spent inside
 * passes SpawnInterval. The left, right, top and bottom flags say which wall the spawner sits on.
 * Each spawn is flipped to face the player and started on a route built from the player's current
 * position. The route starts outside the wall three units short of the player along it, moves in
 * to the spawner's line, sweeps to one unit past the player, then moves back outside the wall.
 */
using UnityEngine;

public class WallmasterSpawner : MonoBehaviour
{
    public float SpawnInterval = 3f;

    public GameObject player;
    public GameObject wallmaster;
    public GameObject cam;
    public AudioClip wallmaster_spawn_sound;

    public bool left;
    public bool right;
    public bool top;
    public bool bottom;

    private float elapsed_time;

    // Start is called before the first frame update
    void Start()
    {
        elapsed_time = 0f;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // OnTriggerStay runs on the physics step, so adding fixedDeltaTime counts seconds
            // inside; the counter resets only after a spawn, so partial time is kept between
            // visits.
            elapsed_time += Time.fixedDeltaTime;
            if (elapsed_time > SpawnInterval)
            {
                elapsed_time = 0f;
                GameObject temp = Instantiate(wallmaster, WallmasterPos1(), transform.rotation);
                Debug.Log("sound");
                AudioSource.PlayClipAtPoint(wallmaster_spawn_sound, Camera.main.transform.position);
               
                // The wallmaster needs this camera to reset it after a capture.
                temp.GetComponent<WallmasterMovement>().cam = cam;
                // Left walls flip X, and also Y when the player is at or below the spawner. Right
                // walls flip both only when the player is at or below. Bottom flips X when the
                // player is to the right. Top always flips Y, and X when the player is to the
                // right.
                if (left)
                {
                    temp.GetComponent<SpriteRenderer>().flipX = true;
                    if (player.transform.position.y <= gameObject.transform.position.y)
                    {
                        temp.GetComponent<SpriteRenderer>().flipY = true;
                    }
                }
                else if(right && player.transform.position.y <= gameObject.transform.position.y)
                {
                    temp.GetComponent<SpriteRenderer>().flipY = true;
                    temp.GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (bottom && player.transform.position.x > gameObject.transform.position.x)
                {
                    temp.GetComponent<SpriteRenderer>().flipX = true;
                }
                else if (top)
                {
                    temp.GetComponent<SpriteRenderer>().flipY = true;
                    if (player.transform.position.x > gameObject.transform.position.x)
                    {
                        temp.GetComponent<SpriteRenderer>().flipX = true;
                    }
                }

                // All waypoints are fixed here from the player's position at spawn time, so later
                // player movement is not followed.
                StartCoroutine(temp.GetComponent<WallmasterMovement>().Move(WallmasterPos2(),
                    WallmasterPos3(), WallmasterPos4()));
            }
        }
    }

    /// <summary>
    /// Example for a left wall at (0, 0) with the player at (2, 5): x = -1 and y = 5 - 3 = 2,
    /// giving (-1, 2).
    /// </summary>
    private Vector3 WallmasterPos1()
    {
        float x = 0 ;
        float y = 0 ;
        
        // With no side flag set, both coordinates stay 0 and every waypoint comes out at or near
        // the origin.
        if (left || right)
        {   
            if (left)
            {
                x = gameObject.transform.position.x - 1f; 
            }
            else
            {
                x = gameObject.transform.position.x + 1f;
            }
            if (player.transform.position.y > gameObject.transform.position.y)
            {
                y = player.transform.position.y - 3f;
            }
            else
            {
                y = player.transform.position.y + 3f;
            }
        }
        else if(top || bottom)
        {
            if (top)
            {
                y = gameObject.transform.position.y + 1f;
            }
            else
            {
                y = gameObject.transform.position.y -1f;
            }
            if (player.transform.position.x > gameObject.transform.position.x)
            {
                x = player.transform.position.x - 3f;
            }
            else
            {
                x = player.transform.position.x + 3f;
            }
        }      
        return new Vector3(x, y, 0f);
    }

    /// <summary>
    /// Same along-wall coordinate as the first point, but on the spawner's own line. In the example
    /// this gives (0, 2).
    /// </summary>
    private Vector3 WallmasterPos2()
    {
        float x = 0;
        float y = 0;
        if (left || right)
        {
            x = gameObject.transform.position.x;
            
            if (player.transform.position.y > gameObject.transform.position.y)
            {
                y = player.transform.position.y - 3f;
            }
            else
            {
                y = player.transform.position.y + 3f;
            }
        }
        else if (top || bottom)
        {
            y = gameObject.transform.position.y;
            if (player.transform.position.x > gameObject.transform.position.x)
            {
                x = player.transform.position.x - 3f;
            }
            else
            {
                x = player.transform.position.x + 3f;
            }
        }       
        return new Vector3(x, y, 0f);
    }

    /// <summary>
    /// One unit past the player along the wall, on the spawner's line. In the example this gives
    /// (0, 5 + 1) = (0, 6).
    /// </summary>
    private Vector3 WallmasterPos3()
    {
        float x = 0;
        float y = 0;
        if (left || right)
        {
            x = gameObject.transform.position.x;

            if (player.transform.position.y > gameObject.transform.position.y)
            {
                y = player.transform.position.y + 1f;
            }
            else
            {
                y = player.transform.position.y - 1f;
            }
        }
        else if (top || bottom)
        {
            y = gameObject.transform.position.y;
            if (player.transform.position.x > gameObject.transform.position.x)
            {
                x = player.transform.position.x + 1f;
            }
            else
            {
                x = player.transform.position.x - 1f;
            }
        }
        return new Vector3(x, y, 0f);
    }

    /// <summary>
    /// Shifting the first point four units along the wall lands on the third point's along-wall
    /// coordinate, one unit outside the wall. In the example this gives (-1, 2 + 4) = (-1, 6).
    /// </summary>
    private Vector3 WallmasterPos4()
    {
        Vector3 pos1 = WallmasterPos1();
        float x = 0, y = 0;
        
        if (left || right)
        {
            if (player.transform.position.y > gameObject.transform.position.y)
            {
                y = 4f;
            }
            else
            {
                y = -4f;
            }
        }
        else if (top || bottom)
        {
            if (player.transform.position.x > gameObject.transform.position.x)
            {
                x = 4f;
            }
            else
            {
                x = -4f;
            }
        }
        return new Vector3(pos1.x + x, pos1.y + y, 0f);
    }    

}
