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
        // Half the step of MoveLeft, also per frame, so speed depends on frame rate.
        float newX = transform.position.x + 0.01f;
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
