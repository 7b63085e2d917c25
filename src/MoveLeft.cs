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
        // Fixed step per frame, not scaled by time, so speed depends on frame rate.
        float newX = transform.position.x - 0.02f;
        Vector3 position = transform.position;
        float assignedX;
        position.x = assignedX = newX;
        Vector3 assignedPosition;
        transform.position = assignedPosition = position;
    }

    public virtual void Main()
    {
    }
}
