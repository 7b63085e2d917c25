/*
 * Translates its object by speedx, speedy and speedz world units each frame, with no deltaTime
 * scaling, so speed follows frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class MovingObject : MonoBehaviour
{
    public float speedx;

    public float speedy;

    public float speedz;

    /// <summary>
    /// With these defaults the object moves by (1,1,1) per frame, about 60 units per axis each
    /// second at 60 fps.
    /// </summary>
    public MovingObject()
    {
        speedx = 1;
        speedy = 1;
        speedz = 1;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Each axis rereads the position, so the earlier axis change is kept.
        float newX = this.transform.position.x + this.speedx;
        Vector3 positionX = this.transform.position;
        positionX.x = newX;
        this.transform.position = positionX;
        float newY = this.transform.position.y + this.speedy;
        Vector3 positionY = this.transform.position;
        positionY.y = newY;
        this.transform.position = positionY;
        float newZ = this.transform.position.z + this.speedz;
        Vector3 positionZ = this.transform.position;
        positionZ.z = newZ;
        this.transform.position = positionZ;
    }

    public virtual void Main()
    {
    }
}
