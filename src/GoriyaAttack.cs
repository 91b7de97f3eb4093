/*
 * Hides the boomerang at start, then runs an endless coroutine. The coroutine throws the boomerang
 * after an initial wait and again at a fixed interval, each time through
 * BoomerangMovement.throwBoomerang.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoriyaAttack : MonoBehaviour
{
    public GameObject Boomerang;

    // Start is called before the first frame update
    void Start()
    {
        Boomerang.SetActive(false);
        // The integer Random.Range excludes its max, so throw_rate is 4 to 7 seconds and
        // initial_wait is 1 or 2 seconds.
        float throw_rate = Random.Range(4, 8);
        float initial_wait = Random.Range(1, 3);

		if (GetComponent<MindControlMovement>() != null)
		{
			// A Goriya that has a MindControlMovement throws every 0.5 s instead.
			throw_rate = 0.5f;
		}

        StartCoroutine(Attack(throw_rate, initial_wait));
	}

	// Update is called once per frame
	void Update()
    {
    }

    IEnumerator Attack(float throw_rate, float initial_wait)
    {
        BoomerangMovement boomerang_mov = Boomerang.GetComponent<BoomerangMovement>();
        yield return new WaitForSeconds(initial_wait);
        StartCoroutine(boomerang_mov.throwBoomerang());
        while (true)
        {
            yield return new WaitForSeconds(throw_rate);
            // Each throw is a separate coroutine on this component, so a new throw starts every
            // interval whether or not the last one has finished.
            StartCoroutine(boomerang_mov.throwBoomerang());
        }
    }
}
