/*
 * Picks one of six tip strings at random when the object starts and writes it into the attached
 * TextMesh every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class textrandom : MonoBehaviour
{
    public int TipIndex;

    public textrandom()
    {
        // This default is overwritten in Start, so it only matters before Start runs.
        this.TipIndex = 1;
    }

    public virtual void Start()
    {
        // The integer overload excludes its maximum, giving 0 to 5, one per tip below.
        this.TipIndex = UnityEngine.Random.Range(0, 6);
    }

    public virtual void Update()
    {
        // The index is fixed after Start, so every frame rewrites the same text; an index outside
        // 0 to 5 would leave the text untouched.
        if (this.TipIndex == 0)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = "Try not to jump!";
        }

        if (this.TipIndex == 1)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = "Timing is key!";
        }

        if (this.TipIndex == 2)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = "Be fast!";
        }

        if (this.TipIndex == 3)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text =
                "Collect diamonds!";
        }

        if (this.TipIndex == 4)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text = "Awesome!";
        }

        if (this.TipIndex == 5)
        {
            ((UnityEngine.TextMesh)this.GetComponent(typeof(UnityEngine.TextMesh))).text =
                "Follow your dreams!";
        }
    }

    public virtual void Main()
    {
    }
}
