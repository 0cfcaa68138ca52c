using System;

[Serializable()]
public class ShadowCasterPermanent : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform myTransform;
    private UnityEngine.Transform myMeshTransform;
    private UnityEngine.Transform meshTransform;
    private UnityEngine.Mesh myMesh;
    private UnityEngine.Mesh myMesh2;
    private UnityEngine.Mesh thisMesh;
    private UnityEngine.MeshRenderer meshRenderer;
    private UnityEngine.MeshFilter meshFilter;
    private UnityEngine.Vector3 tmp;
    public UnityEngine.Transform sunTransform;
    private UnityEngine.Vector3[] thisVertices;
    private float size;
    private UnityEngine.Vector3 dir;
    private UnityEngine.Vector3 centerOffset;
    private float heightDif;
    private UnityEngine.Vector3 v2;
    private UnityEngine.Vector3 v3;
    public UnityEngine.Transform transformToFollow;
    private int frameCounter;
    public virtual void Start()
    {
        float f = myTransform.lossyScale.x;
        UnityEngine.Vector2 b;
        UnityEngine.Vector3 e = myTransform.lossyScale;
        b = new UnityEngine.Vector2(f, e.y);
        meshFilter = ((UnityEngine.MeshFilter)((UnityEngine.Component)this).GetComponent(typeof(UnityEngine.MeshFilter)));
        myMesh = meshFilter.mesh;
        meshTransform = ((UnityEngine.Component)this).transform;
        meshRenderer = ((UnityEngine.MeshRenderer)((UnityEngine.Component)this).renderer);
        SetTransformToFollow(transformToFollow, new UnityEngine.Vector2(0.2f, 0.2f));
        thisVertices = myMesh.vertices;
        myMesh2 = new UnityEngine.Mesh();
        myMesh2.vertices = thisVertices;
        myMesh2.uv = myMesh.uv;
        myMesh2.triangles = myMesh.triangles;
    }
    public virtual void SetTransformToFollow(UnityEngine.Transform target, UnityEngine.Vector2 myScale)
    {
        transformToFollow = target;
        if (!(myScale.x > myScale.y))
            size = myScale.x;
        else
            size = myScale.y;
        float b = size * 50;
        UnityEngine.Vector3 c = meshTransform.localScale;
        float e;
        c.x = e = b;
        UnityEngine.Vector3 f;
        meshTransform.localScale = f = c;
    }
    public virtual void Hide()
    {
        float b = meshTransform.position.y + 100;
        UnityEngine.Vector3 c = meshTransform.position;
        float f;
        c.y = f = b;
        UnityEngine.Vector3 g;
        meshTransform.position = g = c;
    }
    public virtual void SwitchLoop()
    {
    }
    public virtual void Update()
    {
        if (frameCounter == 2)
            frameCounter = 0;
        float b = transformToFollow.position.x;
        UnityEngine.Vector3 c = meshTransform.position;
        float e;
        UnityEngine.Vector3 f;
        int g;
        UnityEngine.Vector3 i;
        int m;
        UnityEngine.Vector3 n;
        int p;
        UnityEngine.Vector3 r;
        int s;
        UnityEngine.Vector3 t;
        int u;
        UnityEngine.Vector3 v;
        int x;
        UnityEngine.Vector3 y;
        float @as;
        c.x = @as = b;
        UnityEngine.Vector3 by;
        meshTransform.position = by = c;
        e = transformToFollow.position.y;
        f = meshTransform.position;
        float fb;
        f.y = fb = e;
        UnityEngine.Vector3 gc;
        meshTransform.position = gc = f;
        tmp = new UnityEngine.Vector3(sunTransform.position.x, sunTransform.position.y, meshTransform.position.z) - meshTransform.position;
        meshTransform.rotation = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3((float)0, (float)0, (float)1), tmp);
        if (!(tmp.x <= 0))
        {
            g = -90;
            i = meshTransform.eulerAngles;
            float @in;
            i.z = @in = g;
            UnityEngine.Vector3 @is;
            meshTransform.eulerAngles = @is = i;
            m = 90;
            n = meshTransform.eulerAngles;
            float iu;
            n.y = iu = m;
            UnityEngine.Vector3 mm;
            meshTransform.eulerAngles = mm = n;
        }
        else if (!(tmp.x >= 0))
        {
            p = 90;
            r = meshTransform.eulerAngles;
            float on;
            r.z = on = p;
            UnityEngine.Vector3 @or;
            meshTransform.eulerAngles = @or = r;
            s = -90;
            t = meshTransform.eulerAngles;
            float pw;
            t.y = pw = s;
            UnityEngine.Vector3 re;
            meshTransform.eulerAngles = re = t;
        }
        if (meshTransform.eulerAngles.x == 90)
        {
            u = 180;
            v = meshTransform.eulerAngles;
            float st;
            v.y = st = u;
            UnityEngine.Vector3 to;
            meshTransform.eulerAngles = to = v;
        }
        else if (meshTransform.eulerAngles.x == 270)
        {
            x = 0;
            y = meshTransform.eulerAngles;
            float vd;
            y.y = vd = x;
            UnityEngine.Vector3 ve;
            meshTransform.eulerAngles = ve = y;
        }
        if (frameCounter == 0)
            thisMesh = myMesh;
        else
            thisMesh = myMesh2;
        tmp = meshTransform.TransformPoint(thisVertices[0]);
        dir = tmp - sunTransform.position;
        dir.z = 0;
        tmp += dir * (float)20;
        UnityEngine.Vector3 ww;
        ww = meshTransform.InverseTransformPoint(tmp);
        thisVertices[3] = ww;
        tmp = meshTransform.TransformPoint(thisVertices[1]);
        dir = tmp - sunTransform.position;
        dir.z = 0;
        tmp += dir * (float)20;
        UnityEngine.Vector3 wx;
        wx = meshTransform.InverseTransformPoint(tmp);
        thisVertices[2] = wx;
        UnityEngine.Vector3 wy;
        wy = meshTransform.InverseTransformPoint(tmp);
        thisVertices[2] = wy;
        v2 = thisVertices[2];
        v3 = thisVertices[3];
        thisMesh.vertices = thisVertices;
        meshFilter.mesh = thisMesh;
        frameCounter++;
    }
    public virtual float SNFloatLerp(float from, float to, float howMuch)
    {
        if (howMuch >= 0)
        {
            if (howMuch <= 1f)
                return (to - from) * howMuch + from;
            else
                return to;
        }
        else
            return from;
    }
    public virtual void Main()
    {
    }
}
