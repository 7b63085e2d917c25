using System;
using UnityEngine;

[Serializable]
public class musicScript : MonoBehaviour {

	public AudioClip musicWorld1;
	public AudioClip musicWorld2;
	public AudioClip musicWorld3;
	public AudioClip musicWorld4;

	public void Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}

  public void Start () {}

  public void Update () {}

  // The second character of the level name picks the world, as playerScript picks the bounce
  // particle; the track already playing goes on.
  public void changeMusic(string levelName) {
  	string world = levelName.Substring(1, 1);
  	AudioClip clip = audio.clip;
  	if (world == "1") {
  		clip = musicWorld1;
  	} else if (world == "2") {
  		clip = musicWorld2;
  	} else if (world == "3") {
  		clip = musicWorld3;
  	} else if (world == "4") {
  		clip = musicWorld4;
  	}
  	if (clip != audio.clip) {
  		audio.clip = clip;
  		audio.Play();
  	}
  }

  public void Main () {}
}
