/*
 * Bobs the object on its local y between its starting height and that height plus maxUpAndDowny,
 * following a sine wave driven by an angle advanced in FixedUpdate.
 */
using System;
using UnityEngine;

[Serializable]
public class UpDownBobber : MonoBehaviour
{
    public float maxUpAndDowny;

    public float speedy;

    protected float angley;

    protected float toRadiansy;

    protected float startHeighty;

    public UpDownBobber()
    {
        this.maxUpAndDowny = 10;
        this.speedy = 125;
        // At -90 degrees the sine is -1, so motion starts at the bottom.
        this.angley = -90;
        this.toRadiansy = Mathf.Deg2Rad;
    }

    public virtual void Start()
    {
        this.startHeighty = this.transform.localPosition.y;
    }

    public virtual void FixedUpdate()
    {
        // speedy is degrees per second; 125 gives one full cycle in about 2.9 seconds.
        this.angley += this.speedy * Time.deltaTime;
        // Past 270 the angle wraps by 360, keeping it within (-90, 270].
        if (!(this.angley <= 270))
        {
            this.angley -= 360;
        }

        // (1 + sin)/2 maps to 0..1; at 90 degrees the offset is the full 10.
        float newY = this.startHeighty +
                   this.maxUpAndDowny * (1 + Mathf.Sin(this.angley * this.toRadiansy)) / 2;
        Vector3 position = this.transform.localPosition;
        position.y = newY;
        this.transform.localPosition = position;
    }

    public virtual void Main()
    {
    }
}
