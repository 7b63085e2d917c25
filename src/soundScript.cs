/*
 * Holds six clips and plays them one-shot through this object's AudioSource when another script
 * passes a short code. The object survives scene loads, so it stays available after scene changes.
 */
using System;
using UnityEngine;

[Serializable]
public class soundScript : MonoBehaviour {

	public AudioClip soundCollectible;
	public AudioClip soundLevelEnd;
	public AudioClip soundKey;
	public AudioClip soundPlanetOn;
	public AudioClip soundPlanetOff;
	public AudioClip soundBounce;

	public void Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}

  public void Start () {}

  public void Update () {}

  /// <summary>
  /// Each three-letter code picks one clip, so "key" plays soundKey at volume 0.7; an unknown code
  /// plays nothing.
  /// </summary>
  public void playSound(string snd) {
  	if (snd == "col") {
  		audio.PlayOneShot(soundCollectible, 0.7f);
  	} else if (snd == "pon") {
  		audio.PlayOneShot(soundPlanetOn, 0.7f);
  	} else if (snd == "pof") {
  		audio.PlayOneShot(soundPlanetOff, 0.7f);
  	} else if (snd == "bou") {
  		audio.PlayOneShot(soundBounce, 0.7f);
  	} else if (snd == "end") {
  		audio.PlayOneShot(soundLevelEnd, 0.7f);
  	} else if (snd == "key") {
  		audio.PlayOneShot(soundKey, 0.7f);
  	}
  }

  /// <summary>
  /// Uses the same mapping as playSound, with the caller choosing the volume.
  /// </summary>
  public void playSoundVol(string snd, float vol) {
  	if (snd == "col") {
  		audio.PlayOneShot(soundCollectible, vol);
  	} else if (snd == "pon") {
  		audio.PlayOneShot(soundPlanetOn, vol);
  	} else if (snd == "pof") {
  		audio.PlayOneShot(soundPlanetOff, vol);
  	} else if (snd == "bou") {
  		audio.PlayOneShot(soundBounce, vol);
  	} else if (snd == "end") {
  		audio.PlayOneShot(soundLevelEnd, vol);
  	} else if (snd == "key") {
  		audio.PlayOneShot(soundKey, vol);
  	}
  }

  public void Main () {}
}
