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
        myTransform = ((UnityEngine.Component)this).transform;
        if (forcedValue == 0)
            if (!noParentNeeded)
                mySize = ((UnityEngine.Vector2)myTransform.parent.lossyScale);
        else
            mySize = ((UnityEngine.Vector2)myTransform.lossyScale);
        else
            mySize = new UnityEngine.Vector2(forcedValue, forcedValue);
    }
    public virtual void Start()
    {
        shadowGod = ShadowGod.instance;
        if (smallerShadow)
        {
            mySize = mySize * (float)0.6;
            if (shouldDouble)
                mySize = mySize * (float)0.25;
        }
        else if (shouldDouble)
            mySize = mySize * (float)2;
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
        if (!available || !isWorking)
            return;
        shadowGod.FreeShadowDestroy(myShadow);
    }
    public virtual void Main()
    {
    }
}
