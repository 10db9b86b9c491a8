/*
 * Logs and opens the url field with Application.OpenURL on click.
 */
using UnityEngine;

public class URLButton : MonoBehaviour
{
	public string url = "http://www.example-studio.example";

	void OnClick()
	{
		Debug.Log(string.Format("Opening URL: {0}\n", url));
		Application.OpenURL (url);
	}
}
