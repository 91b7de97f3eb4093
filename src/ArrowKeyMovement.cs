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
            snap();
        }
        else if (Input.GetKey(KeyCode.DownArrow) && tran.position == pos)
        {
            moveDown(ref pos);
            snap();
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && tran.position == pos)
        {
            moveLeft(ref pos);
            snap();
        }
        else if (Input.GetKey(KeyCode.RightArrow) && tran.position == pos)
        {
            moveRight(ref pos);
            snap();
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

    // Puts the target back on multiples of step_size, as RandomGridMovement does.
    private void snap()
    {
        pos = new Vector3(Mathf.Round(pos.x / step_size) * step_size, Mathf.Round(pos.y / step_size) * step_size, pos.z);
    }
}
