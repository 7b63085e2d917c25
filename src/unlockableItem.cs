/*
 * Shows or hides an object in Awake depending on whether UnlockManager reports its name unlocked.
 * Unlocked items can optionally grow from zero scale after a delay via a coroutine; locked items
 * are deactivated, and locked Planet-tagged ones first get a lockedPlanet placeholder from
 * Resources at the same position.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class unlockableItem : MonoBehaviour
{
    public string itemName;

    public bool wait;

    public float waitTime;

    public unlockableItem()
    {
        this.itemName = string.Empty;
        this.waitTime = 1;
    }

    public virtual void Awake()
    {
        // An empty name falls back to the GameObject's name as the unlock key.
        if (this.itemName == string.Empty)
        {
            this.itemName = this.gameObject.name;
        }

        if (UnlockManager.CheckUnlocked(this.itemName))
        {
            if (this.wait)
            {
                this.StartCoroutine(this.AppearAfterTime(this.waitTime));
            }
        }
        else
        {
            if (this.gameObject.tag == "Planet")
            {
                UnityEngine.GameObject lockedPlanet =
                    (UnityEngine.GameObject)
                        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("lockedPlanet"));
                // The placeholder is placed before this object is deactivated.
                lockedPlanet.transform.position = this.transform.position;
            }

            this.gameObject.SetActive(false);
        }
    }

    public virtual IEnumerator AppearAfterTime(float t)
    {
        Vector3 initScale = this.transform.localScale;
        this.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(t);
        // Scale steps through 0, 0.1 … 0.9 of full over ten frames, then is set to the exact
        // initial scale.
        float total = 10;
        for (int i = 0; i < total;)
        {
            this.transform.localScale = initScale * i / total;
            yield return null;
            i++;
        }

        this.transform.localScale = initScale;
    }

    public virtual void Main()
    {
    }
}
