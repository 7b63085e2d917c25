/*
 * Shows the score stored under "lastscore" on this object's TextMesh.
 */
using System;
using UnityEngine;

[Serializable]
public class textmaybe : MonoBehaviour {
  public void Main () {
    ((TextMesh)GetComponent(typeof(TextMesh))).text = "You scored " + (PlayerPrefs.GetInt("lastscore")) + " points";
  }
}
