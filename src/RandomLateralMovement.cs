/*
 * Works like the grid wanderer but moves only left or right. With randUpperBound 3, each direction
 * has a 1-in-3 chance per idle frame, and the target is not rounded.
 */
using UnityEngine;

public class RandomLateralMovement : GridMovement
{
    public float movement_speed = 1f;
    public int randUpperBound = 3; 
    private GridMovement gm;
    private Vector3 pos;
    private Transform tran;
    void Start()
    {
        gm = GetComponent<GridMovement>();
        pos = transform.position;
        tran = transform;
    }
    // Update is called once per frame
    void Update()
    {
        int u = Random.Range(0, randUpperBound);
        if(u == 1 && tran.position == pos){
            gm.moveLeft(ref pos);
        }
        else if(u == 2 && tran.position == pos){
            gm.moveRight(ref pos);
        }
        transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * movement_speed);
    }
}
