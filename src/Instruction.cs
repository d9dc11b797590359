/*
 * Keeps the instruction object for the first three loads, counting them in PlayerPrefs key
 * "instruction", and destroys it from the fourth on.
 */
using UnityEngine;

public class Instruction : MonoBehaviour
{
    private void Start()
    {
        int count = PlayerPrefs.GetInt("instruction", 0);
        if (count < 3)
        {
            PlayerPrefs.SetInt("instruction", count + 1);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
