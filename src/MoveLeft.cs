/*
 * Slides its object left along world x by 0.02 units every rendered frame, so speed follows frame
 * rate.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveLeft : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float newX = transform.position.x - 0.02f;
        Vector3 position = transform.position;
        // Vector3 is a struct, so the copy is edited and then assigned back.
        position.x = newX;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
