using UnityEngine;

/// <summary>
/// The panel appears on the first three runs (counter 0, 1, 2) and is destroyed from the fourth on.
/// </summary>
public class Instruction : MonoBehaviour
{
    private void Start()
    {
        int c = PlayerPrefs.GetInt("instruction", 0);
        if (c < 3)
        {
            PlayerPrefs.SetInt("instruction", c + 1);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
