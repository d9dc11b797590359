/*
 * Back button: pressing plays a click and shifts the "icon" child 20 units left; releasing shifts
 * it back and calls ADS.ShowBack with BackScene. The Escape key does the same without moving the
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ButtonBack : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public string BackScene;
    public void OnPointerUp(PointerEventData eventData)
    {
        transform.Find("icon").localPosition += new Vector3(+20, 0, 0);
        Back();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        SoundBar.Instance.PlayClick();
        transform.Find("icon").localPosition += new Vector3(-20, 0, 0);
    }
    private void Back()
    {
        ADS.Instance.ShowBack(BackScene);
    }

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundBar.Instance.PlayClick();
            Back();
        }
    }
}
