using UnityEngine;

/// <summary>
/// The player's car: drives forward and back on the vertical axis. The game runs while the car
/// exists, and the car goes while it moves.
/// </summary>
public class WheelDrive : MonoBehaviour
{
    public float maxSpeed = 10;

    void Awake()
    {
        StaticVar.isGame = true;
    }
    void Update()
    {
        float speed = Input.GetAxis("Vertical") * maxSpeed;
        transform.localPosition += new Vector3(0, 0, speed * Time.deltaTime);
        StaticVar.isCarGo = speed != 0;
    }
    public void StopCarS()
    {
        StaticVar.isCarGo = false;
    }
    void OnDestroy()
    {
        StaticVar.isGame = false;
        StaticVar.isCarGo = false;
    }
}
