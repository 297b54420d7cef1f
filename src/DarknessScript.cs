/*
 * Switches the scene-wide fog between a dark look and a normal look as this object's height
 * crosses darkLevel. RenderSettings is written only at the moment of a crossing.
 */
using System;
using UnityEngine;

[Serializable]
public class DarknessScript : MonoBehaviour
{
    public float darkLevel;
    public Color normalColor;
    public Color inDarkColor;
    private bool isInDark;

    public DarknessScript()
    {
        return;
    }

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        // isInDark starts false, so an object that begins above darkLevel leaves the scene fog
        // untouched until it first drops below. For example, with darkLevel 0 and y moving from 1
        // to -0.5, SetInDark is called once.
        if (this.transform.position.y < this.darkLevel != this.isInDark) 
        {
            this.isInDark = this.transform.position.y < this.darkLevel;
            if (this.isInDark) 
                this.SetInDark();
            if (!this.isInDark) 
                this.SetNormal();
        }
        return;
    }

    public virtual void SetNormal()
    {
        RenderSettings.fogColor = this.normalColor;
        RenderSettings.fogDensity = 0f;
        return;
    }

    public virtual void SetInDark()
    {
        RenderSettings.fogColor = this.inDarkColor;
        RenderSettings.fogDensity = 0.55f;
        return;
    }

    public virtual void Main()
    {
        return;
    }

}
