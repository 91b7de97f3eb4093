using UnityEngine;

/// <summary>
/// SwordAttack switches this component off during a swing and back on afterwards.
/// </summary>
public class Movement : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
