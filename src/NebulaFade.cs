/*
 * Each frame copies m2's texture offset and color onto m, so m mirrors m2's scrolling and tint.
 */
using System;
using UnityEngine;

[Serializable]
public class NebulaFade : MonoBehaviour
{
    public Material m;
    public Material m2;

    public NebulaFade()
    {
    }

    public virtual void Update()
    {
        m.mainTextureOffset = m2.mainTextureOffset;
        m.color = m2.color;
    }

    public virtual void Main()
    {
    }
}
