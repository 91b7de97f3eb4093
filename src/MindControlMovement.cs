using UnityEngine;


public class MindControlMovement : GridMovement {

    Rigidbody rb;
    GridMovement gm;
    bool beingControlled = false;
    Vector3 pos;
    Transform tran;
    Color origColor;
    public float movement_speed = 4f;

    private void Start() {
        rb = GetComponent<Rigidbody>();
        gm = GetComponent<GridMovement>();
        pos = transform.position;
        tran = transform;
        origColor = GetComponent<SpriteRenderer>().color;
    }

    private void Update() {
        //if the mc gets cast on an enemy, that enemy has command GridMovement controlled
        if(beingControlled) {
            gm.step_size = step_size;
            if(GetComponent<DragonAttack>() != null) {
                gm.SetWalkOnWater(true);
            }

            //attempt to move the enemy one step size, in the direction of the check
            if (CheckInput(KeyCode.UpArrow) && tran.position == pos) {
                gm.moveUp(ref pos);
                roundPosition(ref pos);
            }
            else if (CheckInput(KeyCode.DownArrow) && tran.position == pos) {
                gm.moveDown(ref pos);
                roundPosition(ref pos);
            }
            else if (CheckInput(KeyCode.LeftArrow) && tran.position == pos) {
                gm.moveLeft(ref pos);
                roundPosition(ref pos);
            }
            else if (CheckInput(KeyCode.RightArrow) && tran.position == pos) {
                gm.moveRight(ref pos);
                roundPosition(ref pos);
            }
            // Glides toward the target at most movement_speed units per second, whether or not a
            // key was pressed this frame.
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * movement_speed);
        }
    }
    //when enemy is casted, begin Grid movement commands allowing 
    //the mind controller to hijack their movement
    public void startControl() {
        beingControlled = true;
        GetComponent<RandomGridMovement>().enabled = false;
        // Start from the target RandomGridMovement was heading for, so the enemy does not jump
        // back to where it spawned.
        pos = GetComponent<RandomGridMovement>().getPos();
        GetComponent<SpriteRenderer>().color = Color.green;
        if (GetComponent<DragonAttack>() != null) {
            // The dragon's own attack is paused while it is steered and is re-enabled in
            // endControl.
            GetComponent<DragonAttack>().enabled = false;
        }
    }
    //cast has worn off, end GridMovement commands 
    //give command back to RandomGridMovement
    public void endControl() {
        beingControlled = false;
        // Hand the current target back so random movement resumes from where the player left the
        // enemy.
        GetComponent<RandomGridMovement>().setPos(pos);
        GetComponent<RandomGridMovement>().enabled = true;
        GetComponent<SpriteRenderer>().color = origColor;
        if (GetComponent<DragonAttack>() != null) {
            GetComponent<DragonAttack>().enabled = true;
        }
    }
    public bool IsControlled() {
        return beingControlled;
    }
    //check up down left right keybioards
    private bool CheckInput(KeyCode kc) {
        return Input.GetKeyDown(kc) || Input.GetKey(kc);
    }

    public void setPos(Vector3 new_pos) {
        pos = new_pos;
    }

    private void roundPosition(ref Vector3 pos) {
        // z is forced to 0, so the target always lies on the grid plane.
        pos = new Vector3(round(pos.x), round(pos.y), 0);
    }

    private float round(float num) {
        // Snaps to the nearest multiple of step_size. With step_size 0.5, 1.3 becomes Round(2.6) /
        // 2 = 1.5.
        return Mathf.Round(num * 1f / step_size) / (1f / step_size);
    }
}
