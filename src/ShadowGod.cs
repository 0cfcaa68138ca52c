/*
 * Keeps a fixed pool of ShadowCaster slots and lends them to objects that need a shadow. A
 * parallel bool array marks each slot free (true) or in use (false). RequestShadow hands out the
 * first free index, FreeShadow and FreeShadowDestroy give it back, and the UpdateMeshes coroutine
 * passes the sun position to every slot in use once per frame. Callers reach the pool through the
 * static instance set in Awake, and the run flag gates the public calls and ends the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable()]
public class ShadowGod : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform sun;
    public ShadowCaster[] shadowSlots;
    private bool[] shadowSlotsBool;
    private int numberOfShadows;
    private int thisInt;
    private int updateInt;
    private int updateInt2;
    private bool thisBool;
    [NonSerialized()]
    public static ShadowGod instance;
    private bool run;
    private UnityEngine.Vector3 thisPos;
    public bool fasterMode;
    public bool perfectMode;
    private int qualitySetting;
    public virtual void Awake()
    {
        instance = this;
        numberOfShadows = shadowSlots.Length;
        qualitySetting = UnityEngine.QualitySettings.GetQualityLevel();
        // The level just read is replaced by 1, so run is set and every slot gets KickStart.
        qualitySetting = 1;
        run = false;
        if (qualitySetting > 0)
        {
            run = true;
            thisInt = 0;
            while (thisInt < numberOfShadows)
            {
                shadowSlots[thisInt].KickStart();
                thisInt++;
            }
        }
        else
        {
            run = false;
            thisInt = 0;
            while (thisInt < numberOfShadows)
            {
                shadowSlots[thisInt].Die();
                thisInt++;
            }
        }
    }
    public virtual void Start()
    {
        if (!run)
            return;
        // fasterMode limits the active pool to the first 9 slots, while the bool array below is
        // still sized to all slots.
        if (!fasterMode)
            numberOfShadows = shadowSlots.Length;
        else
            numberOfShadows = 9;
        // Every active slot starts free and hidden; this array must exist before UpdateMeshes or
        // RequestShadow read it.
        shadowSlotsBool = new bool[shadowSlots.Length];
        thisInt = 0;
        while (thisInt < numberOfShadows)
        {
            shadowSlotsBool[thisInt] = true;
            shadowSlots[thisInt].Hide();
            thisInt++;
        }
        StartCoroutine_Auto(UpdateMeshes());
    }
    public virtual void Nuke()
    {
        if (!run)
            return;
        thisInt = 0;
        while (thisInt < numberOfShadows)
        {
            // The slot is marked free only when Hide returns false.
            if (!shadowSlots[thisInt].Hide())
                shadowSlotsBool[thisInt] = true;
            thisInt++;
        }
    }
    public virtual void NukeFinal()
    {
        if (qualitySetting == 0)
            return;
        thisInt = 0;
        // Clearing run stops UpdateMeshes at its next loop check and makes later requests and
        // frees return early.
        run = false;
        while (thisInt < numberOfShadows)
        {
            if (!shadowSlots[thisInt].Hide())
                shadowSlotsBool[thisInt] = true;
            thisInt++;
        }
    }
    public virtual IEnumerator UpdateMeshes()
    {
        while (run)
        {
            updateInt = 0;
            // The sun position is read once per frame and used for every slot in use.
            thisPos = sun.position;
            while (updateInt < numberOfShadows)
            {
                if (!shadowSlotsBool[updateInt])
                    shadowSlots[updateInt].UpdateMesh(thisPos);
                updateInt++;
            }
            yield return null;
        }
    }
    public virtual int RequestShadow(UnityEngine.Transform target, UnityEngine.Vector2 size, bool isPrecise, bool isStable)
    {
        // When not running, returns 0 and reserves nothing.
        if (!run)
            return 0;
        thisInt = 0;
        thisBool = false;
        // First-fit search: the lowest free index is marked taken, retargeted and returned; 200
        // means no slot was free.
        while (thisInt < numberOfShadows)
        {
            thisBool = shadowSlotsBool[thisInt];
            if (thisBool)
            {
                shadowSlotsBool[thisInt] = false;
                shadowSlots[thisInt].SetTransformToFollow(target, size, isPrecise, isStable);
                return thisInt;
            }
            thisInt++;
        }
        return 200;
    }
    public virtual void FreeShadow(int shadow)
    {
        if (!run)
            return;
        // 200 is the no-slot value from RequestShadow and is ignored here.
        if (shadow != 200)
        {
            shadowSlotsBool[shadow] = true;
            shadowSlots[shadow].Hide();
        }
    }
    public virtual void FreeShadowDestroy(int shadow)
    {
        if (!run)
            return;
        // Marks the slot free without calling Hide on its caster, unlike FreeShadow.
        if (shadow != 200)
            shadowSlotsBool[shadow] = true;
    }
    public virtual void Main()
    {
    }
}
