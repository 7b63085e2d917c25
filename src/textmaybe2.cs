/*
 * Each frame shows a good-luck message naming playerScript.CurrentLevel on the attached TextMesh.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class textmaybe2 : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = RuntimeServices
            .op_Addition("Good luck in level ", playerScript.CurrentLevel);
    }

    public virtual void Main()
    {
    }
}
