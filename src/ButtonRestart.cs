/*
 * Restart button that rotates its "icon" child 45 degrees on press and back on release, playing a
 * click on press and calling GameUI.ResetCar on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ButtonRestart : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        transform.Find("icon").Rotate(new Vector3(0,0,-45));
        FindObjectOfType<GameUI>().ResetCar();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        SoundBar.Instance.PlayClick();
        transform.Find("icon").Rotate(new Vector3(0, 0, 45));
    }
}
