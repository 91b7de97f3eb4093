/*
 * Moves a position one step_size in a cardinal direction when a raycast of that length finds
 * nothing. If walking on water is enabled, it also moves when the nearest hit is tagged water.
 * Each move method updates the position in place through ref. It records the direction even when
 * blocked, and GetDirection reports that direction. roundPosition snaps a position to the step
 * grid and sets z to 0.
 */
using UnityEngine;

public class GridMovement : Movement
{
    public float step_size = 1f;

    private Vector3 direction = Vector3.zero;
    private bool walkOnWater = false;

    public void moveUp(ref Vector3 pos)
    {
        // The raycast checks all layers from pos, so any collider within step_size blocks the
        // step.
        if (!Physics.Raycast(pos, Vector3.up, step_size))
        {
            pos += Vector3.up * step_size;
        }else if (walkOnWater)
        {
            RaycastHit hit;
            // This casts the same ray again to get the nearest hit. That hit exists because the
            // first cast found a collider.
            Physics.Raycast(pos, Vector3.up, out hit, step_size);
            if (hit.collider.gameObject.CompareTag("water"))
            {
                pos += Vector3.up * step_size;
            }
        }
        // The direction is set whether or not the step happened, so the facing changes even
        // against a wall.
        direction = Vector3.up;
        
    }

    public void moveDown(ref Vector3 pos)
    {
        if (!Physics.Raycast(pos, Vector3.down, step_size))
        {
            pos += Vector3.down * step_size;
        }
        else if (walkOnWater)
        {
            RaycastHit hit;
            Physics.Raycast(pos, Vector3.down, out hit, step_size);
            if (hit.collider.gameObject.CompareTag("water"))
            {
                pos += Vector3.down * step_size;
            }
        }
        direction = Vector3.down;
    }

    public void moveLeft(ref Vector3 pos)
    {
        if (!Physics.Raycast(pos, Vector3.left, step_size))
        {
            pos += Vector3.left * step_size;
        }
        else if (walkOnWater)
        {
            RaycastHit hit;
            Physics.Raycast(pos, Vector3.left, out hit, step_size);
            if (hit.collider.gameObject.CompareTag("water"))
            {
                pos += Vector3.left * step_size;
            }
        }
        direction = Vector3.left;
    }

    public void moveRight(ref Vector3 pos)
    {
        if (!Physics.Raycast(pos, Vector3.right, step_size))
        {
            pos += Vector3.right * step_size;
        }
        else if (walkOnWater)
        {
            RaycastHit hit;
            Physics.Raycast(pos, Vector3.right, out hit, step_size);
            if (hit.collider.gameObject.CompareTag("water"))
            {
                pos += Vector3.right * step_size;
            }
        }
        direction = Vector3.right;
    }

    public Vector3 GetDirection()
    {
        return direction;
    }

    public void SetWalkOnWater(bool val)
    {
        walkOnWater = val;
    }

    /// <summary>
    /// Snaps x and y to the nearest multiple of step_size and forces z to 0.
    /// </summary>
    protected void roundPosition(ref Vector3 pos){
        pos = new Vector3(round(pos.x), round(pos.y), 0.0f);
    }
    protected float round(float num){
        // A zero step_size would divide by zero, so the value is returned unchanged.
        if(step_size != 0f){
            // Example with step_size 0.5: 1.3 → 1.3 × 2 = 2.6 → rounds to 3 → 3 / 2 = 1.5.
            // Mathf.Round sends .5 to the even number, so 1.25 → 2.5 → 2 → 1.0.
            return Mathf.Round(num * 1f / step_size) / (1f / step_size);
        }
        else{
            return num;
        }
    }
}
