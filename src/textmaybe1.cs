/*
 * Each frame rewrites the attached TextMesh with the integer saved under the lastscore PlayerPrefs
 * key, as a score sentence.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class textmaybe1 : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = RuntimeServices
            .op_Addition(RuntimeServices.op_Addition("You scored ", UnityEngine.PlayerPrefs.GetInt("lastscore")), " points");
    }

    public virtual void Main()
    {
    }
}
