using UnityEngine;

/// <summary>
/// Turns the chosen car on the select screen while enabled.
/// </summary>
public class Shine : MonoBehaviour
{
    public float speed = 30;

    void Update()
    {
        transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
    }
}
