/*
 * Shows a message on the child named Text by setting the Animator's "show" flag, and clears the
 * flag when the message is tapped; the flag is written only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Snackbox : MonoBehaviour
{

	public void ShowMessage(string text)
	{
		transform.Find("Text").GetComponent<Text>().text = text;
		if (!GetComponent<Animator>().enabled) GetComponent<Animator>().enabled = true;
		if (!GetComponent<Animator>().GetBool("show"))
			GetComponent<Animator>().SetBool("show", true);

	}
	public void onClickMessage()
	{
		if (GetComponent<Animator>().GetBool("show"))
			GetComponent<Animator>().SetBool("show", false);		
	}
}
