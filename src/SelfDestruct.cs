/*
 * Destroys its own GameObject DestructTime seconds after Start, by way of a waiting coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float DestructTime;

    private void Start()
    {
        StartCoroutine(Destruct());
    }

    private IEnumerator Destruct()
    {
        yield return new WaitForSeconds(DestructTime);
        Destroy(gameObject);
    }
}
