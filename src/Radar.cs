/*
 * Sets the Radar animation's playback speed once, at start.
 */
using UnityEngine;

public class Radar : MonoBehaviour {

  public float AnimationSpeed;

  void Start() {
    animation["Radar"].speed = AnimationSpeed;
  }

  void Update() {
  }
}
