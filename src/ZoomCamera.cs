/*
 * Widens the main camera's field of view by 0.01 each frame, unbounded here.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomCamera : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Camera.main.fieldOfView = Camera.main.fieldOfView + 0.01f;
    }

    public virtual void Main()
    {
    }
}
