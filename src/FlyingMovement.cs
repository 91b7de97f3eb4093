using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drifts in random straight legs of flight_dist units while its speed cycles through ramp-up,
/// ramp-down and hold phases.
/// </summary>
public class FlyingMovement : Movement
{

    public float flight_dist = 3;
    public float movement_speed = 1;

    private Rigidbody rb;
    private Vector3 travel_direction;
    private float dist_covered;
    private LayerMask collision_mask;
    private float elapsed_time;
    private float phase;
    private float vel;
    bool executing;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        elapsed_time = -2;
        travel_direction = PickDirection();
        collision_mask = LayerMask.GetMask("Wall", "Door");
        vel = 0;
        // The integer Random.Range excludes its max, so phase is -1, 0 or 1: ramp down, ramp up or
        // hold.
        phase = Random.Range(-1, 2);

    }

    // Update is called once per frame
    void Update()
    {
        // Picks a new heading when the leg is done or a wall or door lies within the next step
        // plus 0.1. It repeats until the heading is clear.
        while (dist_covered >= flight_dist || Physics.Raycast(transform.position, travel_direction, Time.deltaTime * (vel+0.1f), collision_mask))
        {
            travel_direction = PickDirection();
            dist_covered = 0;
        }

        // Ramp up and down of vel from 0 to movement_speed and vice versa
        if (phase == -1 && (!executing))
        {
            executing = true;
            StartCoroutine(SpeedRampDown());
        }
        else if (phase == 0 && (!executing))
        {
            executing = true;
            StartCoroutine(SpeedRampUp());

        }
        else if (phase > 0 && (!executing))
        {
            executing = true;
            StartCoroutine(MovementWait());
        }
        
        // The target is 100 units out so MoveTowards never stops short. Each step covers
        // deltaTime × vel.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + (travel_direction * 100), Time.deltaTime * vel);
        dist_covered += Time.deltaTime * vel;
        
    }

    private Vector3 PickDirection()
    {
        return new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
    }

    private IEnumerator SpeedRampUp()
    {
        while (vel < movement_speed)
        {
            // Rises 5 per second, so reaching a movement_speed of 1 takes 0.2 s. The
            // assignment after the loop removes overshoot.
            vel += 5 * Time.deltaTime;
            yield return null;
        }
        vel = movement_speed;
        executing = false;
        phase = Random.Range(-1, 2);

    }

    private IEnumerator SpeedRampDown()
    {
        while (vel > 0)
        {
            // Falls 1 per second, so going from 1 to 0 takes about 1 s.
            vel -= Time.deltaTime;
            yield return null;
        }
        vel = 0;
        executing = false;
        phase = Random.Range(-1, 2);
    }

    private IEnumerator MovementWait()
    {
        // Holds 1 s when stopped and 6 s when moving before choosing the next phase.
        if (vel == 0)
        {
            yield return new WaitForSeconds(1);
        }
        else
        {
            yield return new WaitForSeconds(6);
        }
        executing = false;
        phase = Random.Range(-1, 2);
    }
}
