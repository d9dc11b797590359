/*
 * Blinks the LensFlare components L and R together every half second in an endless coroutine
 * started from Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarLightsInStart : MonoBehaviour
{
    public LensFlare L, R;
    public GameObject Front;

    private void Start()
    {
        StartCoroutine(Lights());
    }

    System.Collections.IEnumerator Lights()
    {
        // Because On starts true, the first pass disables both flares.
        bool On = true;
        while (true)
        {
            if (On)
            {
                L.enabled = false;
                R.enabled = false;
            }
            else
            {
                L.enabled = true;
                R.enabled = true;
            }
            On = !On;
            yield return new WaitForSeconds(0.5f);        
        }
    }
}
