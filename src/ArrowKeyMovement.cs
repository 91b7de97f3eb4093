using UnityEngine;

/// <summary>
/// Takes one grid step toward the arrow key held, and only after reaching its current target.
/// </summary>
public class ArrowKeyMovement : GridMovement
{
    public float movement_speed = 4f;
    private Vector3 pos;
    private Transform tran;

    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
        tran = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow) && tran.position == pos)
        {
            moveUp(ref pos);
            roundPosition(ref pos);
        }
        else if (Input.GetKey(KeyCode.DownArrow) && tran.position == pos)
        {
            moveDown(ref pos);
            roundPosition(ref pos);
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && tran.position == pos)
        {
            moveLeft(ref pos);
            roundPosition(ref pos);
        }
        else if (Input.GetKey(KeyCode.RightArrow) && tran.position == pos)
        {
            moveRight(ref pos);
            roundPosition(ref pos);
        }
        transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * movement_speed);
    }

    /// <summary>
    /// Moves the target, so a player moved from outside stays where it was put.
    /// </summary>
    public void setPos(Vector3 newpos)
    {
        pos = newpos;
    }
}
