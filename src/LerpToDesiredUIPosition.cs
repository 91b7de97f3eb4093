/*
 * Slides a UI element between anchored position (0,0) and (-272,0) each frame, with Space toggling
 * the target, moving a fixed fraction of the remaining distance.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = 0.1f;

    private RectTransform rt;
    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

   
    void Update()
    {
        ProcessControls();
        
        Vector2 desiredPosition = Vector2.zero;
        if(hidden)
        {
            desiredPosition =new Vector2(-272,0);   
        }

        // With ease_factor 0.1, going from 0 toward -272 gives -27.2, then -51.68.
        rt.anchoredPosition += (desiredPosition - rt.anchoredPosition) * ease_factor;
    }

    private bool hidden = false;
    private void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}
