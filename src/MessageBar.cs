using UnityEngine;
using System.Collections;



/// <summary>
/// Functional class to show alert message.
/// </summary>
public class MessageBar : MonoBehaviour {
	
	/// <summary>
	/// Panel.
	/// </summary>
	private UIPanel panel;
	
	/// <summary>
	/// Background.
	/// </summary>
	private UISprite background;
	
	/// <summary>
	/// Label.
	/// </summary>
	private UILabel label;
	
	/// <summary>
	/// Display time.
	/// </summary>
	public float displayTime = 2.0f;
	
	/// <summary>
	/// Fade time.
	/// </summary>
	public float fadeTime = 1.0f;
	
	/// <summary>
	/// Hide offset.
	/// </summary>
	public float hideOffset = 64.0f;
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake() {
		// Get components.
		panel = GetComponent<UIPanel>();
		
		// Hide message bar by default.
		panel.alpha = 0.0f;
		
		Transform backgroundTransform = transform.FindChild("Background");
		background = backgroundTransform.GetComponent<UISprite>();
		
		Transform labelTransform = transform.FindChild("Label");
		label = labelTransform.GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Show the specified text and color.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="color">Color.</param>
	public void Show(string text, Color color) {
		label.text = text;
		label.color = color;
		
		// Restarting by name stops a running fade so a new message begins from the current alpha
		// instead of two coroutines fighting over it.
		StopCoroutine("_Show");
		StartCoroutine("_Show");
	}
	
	/// <summary>
	/// Shows co-routine.
	/// </summary>
	IEnumerator _Show() {
		while(panel.alpha < 1.0f) {
			// RealTime.deltaTime keeps the fade moving when timeScale is zero; with fadeTime 1.0
			// alpha climbs from 0 to 1 in about one second.
			panel.alpha = Mathf.Min(panel.alpha + RealTime.deltaTime / fadeTime, 1.0f);
			UpdatePosition(panel.alpha);
			if(panel.alpha >= 1.0f) {
				panel.alpha = 1.0f;
				break;
			}
			
			yield return null;
		}
		
		// The hold runs on real time too, so it ends while timeScale is zero.
		float endTime = RealTime.time + displayTime;
		while(RealTime.time < endTime) {
			yield return null;
		}
		
		while(panel.alpha > 0.0f) {
			panel.alpha = Mathf.Max(panel.alpha - RealTime.deltaTime / fadeTime, 0.0f);
			UpdatePosition(panel.alpha);
			if(panel.alpha <= 0.0f) {
				panel.alpha = 0.0f;
				break;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Update position.
	/// </summary>
	private void UpdatePosition(float alpha) {
		Vector3 localPosition = this.transform.localPosition;
		// Alpha 0 puts the bar hideOffset above its rest, e.g. 64 units; alpha 1 puts it at y 0.
		localPosition.y = (1.0f - alpha) * hideOffset;
		
		this.transform.localPosition = localPosition;
	}
}
