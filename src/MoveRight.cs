/*
 * Slides its object right along world x by 0.01 units every rendered frame, so speed follows frame
 * rate.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveRight : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float newX = transform.position.x + 0.01f;
        // Vector3 is a struct, so the copy is edited and then assigned back.
        Vector3 position = transform.position;
        position.x = newX;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
