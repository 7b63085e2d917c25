using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    /// <summary>
    /// Degrees per second about each of the object's own axes.
    /// </summary>
    public Vector3 rotationVector;

    public bool spinning;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Scaled by time, unlike MoveLeft, so the launch speed read from rotationVector holds.
        if (spinning)
        {
            transform.Rotate(rotationVector * Time.deltaTime);
        }
    }

    public virtual void Main()
    {
    }
}
