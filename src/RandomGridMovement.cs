/*
 * Moves an object at random one grid step at a time. Each frame it draws an integer from 0 up to,
 * but not including, randUpperBound; values 1 to 4 pick up, down, left or right, but only once the
 * object has reached its current target. The target is updated through GridMovement's methods and
 * then rounded, and the object glides toward it at movement_speed. With the default bound of 5, an
 * idle object picks each direction with a 1-in-5 chance per frame.
 */
using UnityEngine;

public class RandomGridMovement : GridMovement
{
    public float movement_speed = 4f;
    public int randUpperBound = 5; 
    private Rigidbody rb;
    private GridMovement gm;
    private Vector3 pos;
    private Transform tran;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        gm = GetComponent<GridMovement>();
        pos = transform.position;
        tran = transform;
    }
    // Update is called once per frame
    void Update()
    {
        int u = Random.Range(0, randUpperBound);
        if(u == 1 && tran.position == pos){
            gm.moveUp(ref pos);
            roundPosition(ref pos);
        }
        else if(u == 2 && tran.position == pos){
            gm.moveDown(ref pos);
            roundPosition(ref pos);
        }
        else if(u == 3 && tran.position == pos){
            gm.moveLeft(ref pos);
            roundPosition(ref pos);
        }
        else if(u == 4 && tran.position == pos){
            gm.moveRight(ref pos);
            roundPosition(ref pos);
        }
        transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * movement_speed);
    }

    /// <summary>
    /// Lets other code replace the target the object is moving toward.
    /// </summary>
    public void setPos(Vector3 newpos){
        pos = newpos;
    }
    public Vector3 getPos(){
        return pos;
    }
}
