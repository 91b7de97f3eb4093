using UnityEngine;

/// <summary>
/// Shows the room the player is in, moving one room over when the player leaves the room shown.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player;
    public float room_width = 16f;
    public float room_height = 11f;

    private Vector3 start_pos;

    // Start is called before the first frame update
    void Start()
    {
        start_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 offset = player.transform.position - transform.position;
        if (offset.x > room_width / 2)
        {
            transform.position += Vector3.right * room_width;
        }
        else if (offset.x < -room_width / 2)
        {
            transform.position += Vector3.left * room_width;
        }
        else if (offset.y > room_height / 2)
        {
            transform.position += Vector3.up * room_height;
        }
        else if (offset.y < -room_height / 2)
        {
            transform.position += Vector3.down * room_height;
        }
    }

    /// <summary>
    /// Back to the room the camera started on.
    /// </summary>
    public void ResetCam()
    {
        transform.position = start_pos;
    }
}
