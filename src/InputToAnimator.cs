using UnityEngine;

public class InputToAnimator : MonoBehaviour
{
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetFloat("horizontal_input", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("vertical_input", Input.GetAxisRaw("Vertical"));
        if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
        {
            // Speed 0 freezes the walk cycle on its current frame while there is no input.
            animator.speed = 0;
        }
        else
        {
            animator.speed = 1;
        }
        // True only on the frame X is pressed.
        animator.SetBool("sword_attack", Input.GetKeyDown(KeyCode.X));
    }
}
