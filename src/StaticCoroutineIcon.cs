/*
 * Lets code without its own MonoBehaviour run coroutines on the instance set in Awake, optionally
 * calling onComplete once the coroutine finishes; calls made before Awake find a null instance.
 */
using System.Collections;
using UnityEngine;

public class StaticCoroutineIcon : MonoBehaviour {

    public static StaticCoroutineIcon instance = null; 

    void Awake()
    {
        instance = this;
    }

    private IEnumerator Perform(IEnumerator coroutine, System.Action onComplete = null)
    {
        if (null == onComplete)
        {
            onComplete = () => {};
        }
        yield return StartCoroutine(coroutine);
        onComplete();
    }

    public static void DoCoroutine(IEnumerator coroutine, System.Action onComplete = null)
    {
        instance.StartCoroutine(instance.Perform(coroutine, onComplete));
    }
}
