/*
 * Talks to a game server from Unity coroutines: it registers this device as a player, reads the
 * lowest or highest entry for a named value, turns player ids into names, renames the local player
 * and submits values. Each request appends its query parameters and a hash from
 * md5functions.Md5Sum over those parameters plus secretKey. It then waits on a WWW request and
 * reports the result through a callback. The server id is kept in PlayerPrefs under "serverId";
 * GetId writes it, and MyId and SetName read it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public partial class serverScript : MonoBehaviour {
  private string secretKey;
  private string newPlayerUrl;
  private string getLeastValueUrl;
  private string getHighestValueUrl;
  private string addValueUrl;
  private string getNameUrl;
  private string setNameUrl;

  public serverScript () {
    secretKey = "YOUR_SECRET_KEY";
    newPlayerUrl = "http://www.game-server.example/laika/newPlayer.php?";
    getLeastValueUrl = "http://www.game-server.example/laika/getLeastValue.php?";
    getHighestValueUrl = "http://www.game-server.example/laika/getHighestValue.php?";
    addValueUrl = "http://www.game-server.example/laika/addValue.php?";
    getNameUrl = "http://www.game-server.example/laika/getName.php?";
    setNameUrl = "http://www.game-server.example/laika/changeName.php?";
  }

  /// <summary>
  /// Keeps this object alive across scene loads, so its running request coroutines are not stopped
  /// by a scene change.
  /// </summary>
  public void Awake () {
    DontDestroyOnLoad(transform.gameObject);
  }

  /// <summary>
  /// Registers only once: if "serverId" is already stored it returns without a request. On error
  /// nothing is stored, so a later call tries again.
  /// </summary>
  public IEnumerator GetId() {
    if (PlayerPrefs.HasKey ("serverId")) {
      yield break;
    } else {
      string hash = md5functions.Md5Sum("anonymous" + secretKey);
      string newPlayer_url = newPlayerUrl + "name=anonymous&hash=" + hash;

      WWW hs_post = new WWW(newPlayer_url);
      yield return hs_post;

      if (!string.IsNullOrEmpty(hs_post.error)) {
        yield break;
      } else {
        string id = hs_post.text;
        // The first character of the reply is ignored; a reply "x57" stores 57.
        int idInt = IntParseFastSkipOne(id);
        PlayerPrefs.SetInt("serverId", idInt);
      }

    }
  }

  /// <summary>
  /// -1 means GetId has not yet stored an id.
  /// </summary>
  public int MyId() {
    if (PlayerPrefs.HasKey ("serverId")) {
      return PlayerPrefs.GetInt ("serverId");
    } else {
      return -1;
    }
  }

  /// <summary>
  /// The reply has the form "player,value"; only the value is passed on, or 0 if the request fails.
  /// </summary>
  public IEnumerator GetLeastValue(string valueName, CompilerGenerated.IntCallback callBack) {
    string hash = md5functions.Md5Sum(valueName + secretKey);
    string getLeastValue_url = getLeastValueUrl + "name=" + valueName + "&hash=" + hash;

    WWW hs_post = new WWW(getLeastValue_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      print ("There was an error getting the high score: " + hs_post.error);
      callBack (0);
    } else {
      int valueInt = IntParseFastValue(hs_post.text);
      callBack (valueInt);
    }
  }

  /// <summary>
  /// Uses two requests in a row. The player id before the comma of the lowest entry goes to
  /// GetName, which then calls callBack with the name. If the first request fails, callBack gets an
  /// empty string.
  /// </summary>
  public IEnumerator GetLeastName(string valueName, CompilerGenerated.StringCallback callBack) {
    string hash = md5functions.Md5Sum(valueName + secretKey);
    string getLeastValue_url = getLeastValueUrl + "name=" + valueName + "&hash=" + hash;

    WWW hs_post = new WWW(getLeastValue_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      callBack (string.Empty);
    } else {
      int valueInt = IntParseFastPlayer(hs_post.text);
      StartCoroutine(GetName(valueInt, callBack));
    }
  }

  public IEnumerator GetHighestName(string valueName, CompilerGenerated.StringCallback callBack) {
    string hash = md5functions.Md5Sum(valueName + secretKey);
    string getHighestValue_url = getHighestValueUrl + "name=" + valueName + "&hash=" + hash;

    WWW hs_post = new WWW(getHighestValue_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      callBack (string.Empty);
    } else {
      int valueInt = IntParseFastPlayer(hs_post.text);
      StartCoroutine(GetName(valueInt, callBack));
    }
  }

  public IEnumerator GetHighestValue(string valueName, CompilerGenerated.IntCallback callBack) {
    string hash = md5functions.Md5Sum(valueName + secretKey);
    string getHighestValue_url = getHighestValueUrl + "name=" + valueName + "&hash=" + hash;

    WWW hs_post = new WWW(getHighestValue_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      print ("There was an error getting the high score: " + hs_post.error);
      callBack (0);
    } else {
      int valueInt = IntParseFastValue(hs_post.text);
      callBack (valueInt);
    }
  }

  /// <summary>
  /// The hash covers the id's decimal text followed by secretKey.
  /// </summary>
  public IEnumerator GetName(int playerId, CompilerGenerated.StringCallback callBack) {
    string hash = md5functions.Md5Sum(playerId + secretKey);
    string getName_url = getNameUrl + "id=" + playerId + "&hash=" + hash;

    WWW hs_post = new WWW(getName_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      print ("There was an error getting the high score: " + hs_post.error);
      callBack (string.Empty);
    } else {
      callBack (hs_post.text);
    }
  }

  /// <summary>
  /// Takes the id from MyId, so -1 is sent if GetId has not finished. callBack runs whether or not
  /// the request failed.
  /// </summary>
  public IEnumerator SetName(string playerName, CompilerGenerated.VoidCallback callBack) {
    int playerId = MyId();
    print (playerId);
    string hash = md5functions.Md5Sum(playerId + playerName + secretKey);
    string setName_url = setNameUrl + "id=" + playerId + "&name=" + Uri.EscapeDataString(playerName) + "&hash=" + hash;

    WWW hs_post = new WWW(setName_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty(hs_post.error)) {
      print ("There was an error getting the high score: " + hs_post.error);
    } else {
      print (hs_post.text);
    }
    callBack ();
  }

  /// <summary>
  /// callBack receives the reply text only on success; on error it is never called.
  /// </summary>
  public IEnumerator addValue (int playerId, string valueName, int setValue, CompilerGenerated.StringCallback callBack) {
    string hash = md5functions.Md5Sum (playerId + valueName + setValue + secretKey);
    string addValue_url = addValueUrl + "player=" + playerId + "&name=" + valueName + "&value=" + setValue + "&hash=" + hash;

    WWW hs_post = new WWW (addValue_url);
    yield return hs_post;

    if (!string.IsNullOrEmpty (hs_post.error)) {
      print ("There was an error getting the high score: " + hs_post.error);
    } else {
      callBack (hs_post.text);
    }
  }

  /// <summary>
  /// Builds the number digit by digit from index 1, multiplying by ten and adding
  /// char.GetNumericValue each step.
  /// </summary>
  public int IntParseFastSkipOne(string value)
  {
    int result = 0;
    for (int i = 1; i < value.Length; i++)
    {
      char letter = value[i];
      result = (int) (10 * result + char.GetNumericValue(letter));
    }
    return result;
  }

  // Reads the value after the comma of the server's "player,value".
  public int IntParseFastValue(string value)
  {
    int result = 0;
    // For "7,42" the comma is at index 1, so reading starts at 2 and gives 4, then 42. With no
    // comma IndexOf returns -1 and the whole string is read.
    for (int i = value.IndexOf(',') + 1; i < value.Length; i++)
    {
      char letter = value[i];
      result = (int) (10 * result + char.GetNumericValue(letter));
    }
    return result;
  }

  // Reads the player id before the comma of the server's "player,value".
  public int IntParseFastPlayer(string value)
  {
    int result = 0;
    // For "7,42" the loop stops at the comma and returns 7; without a comma it reads the whole
    // string.
    for (int i = 0; i < value.Length && value[i] != ','; i++)
    {
      char letter = value[i];
      result = (int) (10 * result + char.GetNumericValue(letter));
    }
    return result;
  }

  public void Main () {}
}
