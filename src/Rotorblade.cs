/*
 * Animates a rotor blade. In hyper time it spins the transform by 1000 degrees per second of frame
 * time; otherwise it changes sprite every ChangeTimeSeconds, taking Sprites in order or at random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rotorblade : MonoBehaviour {

  public List<string> Sprites;
  public bool RandomSprite;
  public float ChangeTimeSeconds;

  tk2dSprite _sprite;
  int _index;

  void Start() {
    _sprite = GetComponent<tk2dSprite>();
    StartCoroutine(StartRotor());
  }

  IEnumerator StartRotor() {
    while (true) {
      if (GameWorldView.GameWorldStatic.HyperTimeActivated) {
        transform.Rotate(Vector3.back, Time.deltaTime * 1000f);
        yield return new WaitForEndOfFrame();

      } else {
        // In order, with three sprites and _index 0, it shows sprite 1, then 2, then 0.
        int nextIndex = RandomSprite ? UnityEngine.Random.Range(0, Sprites.Count) : (_index + 1) % Sprites.Count;
        _sprite.SetSprite(Sprites[nextIndex]);
        if (!RandomSprite) {
          _index++;
        }
        yield return new WaitForSeconds(ChangeTimeSeconds);
      }
    }
  }
}
