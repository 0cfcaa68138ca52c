/*
 * Borrows a shadow slot from the ShadowGod pool while its object is visible and gives it back when
 * the object leaves view or is destroyed. Awake fixes the base shadow size and Start scales it by
 * the smallerShadow and shouldDouble options. isWorking records whether a slot is held, so a
 * second request is skipped while one is held.
 */
using System;

[Serializable()]
public class ShadowObject : UnityEngine.MonoBehaviour
{
    private ShadowGod shadowGod;
    private UnityEngine.Transform myTransform;
    private UnityEngine.Vector2 mySize;
    private int myShadow;
    private bool isWorking;
    public bool stable;
    public bool alwaysPrecise;
    public bool smallerShadow;
    public bool shouldDouble;
    public bool noParentNeeded;
    public float forcedValue;
    private bool available;
    public virtual void Awake()
    {
        myTransform = transform;
        // The nested ifs pair the first else with the inner test: a nonzero forcedValue gives a
        // square size, otherwise the parent's world scale is used, or the object's own when
        // noParentNeeded is set.
        if (forcedValue == 0)
            if (!noParentNeeded)
                mySize = myTransform.parent.lossyScale;
        else
            mySize = myTransform.lossyScale;
        else
            mySize = new UnityEngine.Vector2(forcedValue, forcedValue);
    }
    public virtual void Start()
    {
        shadowGod = ShadowGod.instance;
        // smallerShadow multiplies by 0.6, and with shouldDouble also by 0.25, 0.15 overall: a
        // size of (2, 4) becomes (0.3, 0.6). shouldDouble alone doubles the size.
        if (smallerShadow)
        {
            mySize = mySize * 0.6f;
            if (shouldDouble)
                mySize = mySize * 0.25f;
        }
        else if (shouldDouble)
            mySize = mySize * 2f;
        available = true;
    }
    public virtual void OnBecameVisible()
    {
        if (isWorking)
            return;
        myShadow = shadowGod.RequestShadow(myTransform, mySize, alwaysPrecise, stable);
        if (myShadow != 200)
            isWorking = true;
    }
    public virtual void ForceRequest(bool t)
    {
        if (t)
        {
            if (isWorking)
                return;
            myShadow = shadowGod.RequestShadow(myTransform, mySize, alwaysPrecise, stable);
            if (myShadow != 200)
                isWorking = true;
        }
        else
        {
            if (isWorking && myShadow != 200)
            {
                shadowGod.FreeShadow(myShadow);
                isWorking = false;
            }
        }
    }
    public virtual void OnBecameInvisible()
    {
        // Stable objects keep their slot when they leave view.
        if (stable)
            return;
        if (!isWorking)
            return;
        if (myShadow != 200)
        {
            shadowGod.FreeShadow(myShadow);
            isWorking = false;
        }
    }
    public virtual void OnDestroy()
    {
        // available is only set in Start, so an object destroyed before its Start frees nothing.
        if (!available || !isWorking)
            return;
        shadowGod.FreeShadowDestroy(myShadow);
    }
    public virtual void Main()
    {
    }
}
