using UnityEngine;

public class GoriyaAnimator : MonoBehaviour
{
    private Animator animator;
    private GridMovement mov;
    private Vector3 direction;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        mov = GetComponent<GridMovement>();
        direction = mov.GetDirection();
    }

    // Update is called once per frame
    void Update()
    {
        direction = mov.GetDirection();
        
        // Exactly one flag is true for a cardinal direction. While direction is zero, before the
        // first move, all four are false.
        animator.SetBool("move_up", direction == Vector3.up);
        animator.SetBool("move_down", direction == Vector3.down);
        animator.SetBool("move_left", direction == Vector3.left);
        animator.SetBool("move_right", direction == Vector3.right);
    }
}
