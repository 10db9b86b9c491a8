/*
 * Plays a looping rain or snow sprite animation with timed fades. ShowWeather starts three
 * coroutines together: a 10-second fade-in, a frame loop that swaps sprites every 0.06 s while
 * _running is set, and a delayed fade-out if showTime is non-zero. Fade-out clears _running and
 * hides the renderer once alpha reaches zero, which ends the frame loop. The StopGame event and a
 * debug key also trigger fade-out. Start must have cached the sprite before ShowWeather runs.
 */
using System.Collections;
using UnityEngine;

public class WeatherEffect : MonoBehaviour
{
	public const float DefaultFadeInOutTime = 10f;

	private tk2dSprite _sprite;
	private Color _currentColor;
	private bool _running;
	private bool _fadingOut;

	public TileSet TileSetOverride;

	/// <summary>
	/// Starts at 1, so the first frame shown is 2 and frames cycle 2, 3, 4, 1.
	/// </summary>
	private int _lastIndex = 1;

	void Awake()
	{
		if(EventManager.IsValid)
		{
			EventManager.Get().Add("StopGame", Hide);
		}
	}

	void OnDestroy()
	{
		if(EventManager.IsValid)
		{
			EventManager.Get().Remove("StopGame", Hide);
		}
	}

	private void Start()
	{
	    _sprite = GetComponent<tk2dSprite>();
	}

	public void Hide(float overTime)
	{
		StartCoroutine(FadeOut(0f, overTime));
	}

	/// <summary>
	/// StopGame event handler; it ignores the parameter and fades out over 1 second.
	/// </summary>
	void Hide(object param)
	{
		Hide(1f);
	}

	public void ShowWeather(TileSet tileset, float showTime)
	{
		TileSetOverride = tileset;
		StartCoroutine(FadeIn());
		StartCoroutine(ShowWeatherInternal());

		// A showTime of 0 leaves the weather running until Hide is called.
		if(showTime != 0f)
		{
			StartCoroutine(FadeOut(showTime, DefaultFadeInOutTime));
		}
	}

	private IEnumerator ShowWeatherInternal()
	{
		// {0:00} pads the frame index to two digits.
		string prefix = TileSetOverride == TileSet.Snow ? "weather_snow_{0:00}" : "weather_rain_{0:00}";

		_currentColor = new Color(1f, 1f, 1f, 0f);
		UpdateSpriteColor();
		_sprite.renderer.enabled = true;
		_running = true;
		while(_running)
		{
			_lastIndex = GetNextIndex();
			_sprite.SetSprite(string.Format(prefix, _lastIndex));
			yield return new WaitForSeconds(0.06f);
		}
	}

	private IEnumerator FadeOut(float waitTime, float overTime)
	{
		if(waitTime > 0f)
		{
			yield return new WaitForSeconds(waitTime);
		}

		// A second fade-out that finishes its wait while another is already running stops here.
		if(_fadingOut)
		{
			yield break;
		}

		_fadingOut = true;

		while(_currentColor.a > 0f)
		{
			// With overTime 1, fading from alpha 1 takes about a second. Alpha can dip slightly
			// below zero, and the line after the loop resets it.
			_currentColor.a -= Time.deltaTime/overTime;
			UpdateSpriteColor();
			yield return null;
		}
		_currentColor.a = 0f;
		UpdateSpriteColor();

		_sprite.renderer.enabled = false;
		_running = false;
		_fadingOut = false;
	}

	private IEnumerator FadeIn()
	{
		while(_currentColor.a < 1f)
		{
			_currentColor.a += Time.deltaTime/DefaultFadeInOutTime;
			UpdateSpriteColor();
			yield return null;
		}
		_currentColor = Color.white;
		UpdateSpriteColor();
	}

	private int GetNextIndex()
	{
		var nextIndex = _lastIndex + 1;
		if(nextIndex > 4)
		{
			nextIndex = 1;
		}

		return nextIndex;
	}

	private void UpdateSpriteColor()
	{
		_sprite.color = _currentColor;
	}

	public void Update()
	{
		if(!GameInput.EnableDebugKeys)
		{
			return;
		}

		if(Input.GetKeyDown(KeyCode.Alpha5))
		{
			ShowWeather(LevelLoading.Instance.LevelSpawnData.Levels[GameWorldView.GameWorldStatic.LevelIndex].TileSet, 0f);	// show weather
		}

		if(Input.GetKeyDown(KeyCode.Alpha6))
		{
			Hide(1f);     // hide in 1 second
		}
	}
}
