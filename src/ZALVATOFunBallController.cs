/*
 * Drives a Rigidbody ball from the Horizontal and Vertical input axes, and passes each collision
 * to every registered callback in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVATOFunBallController : MonoBehaviour
{
    public delegate void VoidFunctionCollisionParam(Collision coll);
    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    public float acceleration = 1;

    private Rigidbody rb;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
   
    void Start()
    {
        // Freezing Z keeps the ball in the XY plane that the two-axis input steers.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    void Update()
    {
        rb.velocity+= new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    private void OnCollisionEnter(Collision collision)
    {
        foreach(VoidFunctionCollisionParam callback in collision_callbacks)
        {
            callback(collision);
        }
    }
}
