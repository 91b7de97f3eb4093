/*
 * Keeps a single shake component: in Start, any second instance removes itself. While shaking,
 * each frame moves the object's local position to a random point at distance radius from its
 * parent's origin, then puts it back at zero. Shake relies on Start having set instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;
    // Start is called before the first frame update
    void Start()
    {
        if(instance != null && instance != this){
            Destroy(this);
            return;
        }
        instance = this;
    }
    public static void Shake(float duration, float radius){
        instance.StartCoroutine(instance.ShakeEffect(duration,radius));
    }

   

    public IEnumerator ShakeEffect(float duration, float radius){
        for(float t = 0; t < duration; t += Time.deltaTime){
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }
        transform.localPosition = Vector3.zero;
    }
}
