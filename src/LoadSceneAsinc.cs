/*
 * Loads a scene asynchronously, polling once per frame, and destroys its own GameObject once
 * loading is done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadSceneAsinc : MonoBehaviour
{

	public void LoadScene(string scene)
	{
		StartCoroutine(LoadAsync(scene));
	}
	IEnumerator LoadAsync(string scene)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(scene);
		while (!operation.isDone)
		{
			yield return null;
		}
		Destroy(gameObject);
	}
}
