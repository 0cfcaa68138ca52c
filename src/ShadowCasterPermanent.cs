/*
 * Stretches a flat mesh into a 2D shadow that follows a target transform and is shaped by the
 * position of a sun transform. Start caches the MeshFilter's mesh and its vertices, builds a
 * second mesh with the same vertices, uvs and triangles, and sizes the caster through
 * SetTransformToFollow. Each Update moves the mesh onto the target's x and y and turns it relative
 * to the sun. It then rewrites vertices 2 and 3 by pushing vertices 0 and 1 away from the sun, and
 * gives the result to the MeshFilter, switching between the two meshes from frame to frame. Hide
 * and SNFloatLerp stand on their own.
 */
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
    /// <summary>
    /// Working vertex array used by both meshes: indices 0 and 1 are read as the shadow's base, and
    /// indices 2 and 3 are overwritten every frame.
    /// </summary>
    private UnityEngine.Vector3[] thisVertices;
    private float size;
    private UnityEngine.Vector3 dir;
    private UnityEngine.Vector3 centerOffset;
    private float heightDif;
    private UnityEngine.Vector3 v2;
    private UnityEngine.Vector3 v3;
    public UnityEngine.Transform transformToFollow;
    /// <summary>
    /// Cycles 0, 1, 0, 1: it is reset to 0 on reaching 2 at the top of Update and incremented at
    /// the end, so even frames write into myMesh and odd frames into myMesh2.
    /// </summary>
    private int frameCounter;
    public virtual void Start()
    {
        UnityEngine.Vector2 scale = new UnityEngine.Vector2(myTransform.lossyScale.x, myTransform.lossyScale.y);
        meshFilter = (UnityEngine.MeshFilter)GetComponent(typeof(UnityEngine.MeshFilter));
        myMesh = meshFilter.mesh;
        meshTransform = transform;
        meshRenderer = (UnityEngine.MeshRenderer)renderer;
        // Must run after meshTransform is set above, because SetTransformToFollow writes its
        // localScale; with 0.2 by 0.2 the x scale becomes 0.2 * 50 = 10.
        SetTransformToFollow(transformToFollow, new UnityEngine.Vector2(0.2f, 0.2f));
        thisVertices = myMesh.vertices;
        // Second mesh built from the same vertices, uvs and triangles, so Update can switch
        // between two mesh objects.
        myMesh2 = new UnityEngine.Mesh();
        myMesh2.vertices = thisVertices;
        myMesh2.uv = myMesh.uv;
        myMesh2.triangles = myMesh.triangles;
    }
    public virtual void SetTransformToFollow(UnityEngine.Transform target, UnityEngine.Vector2 myScale)
    {
        transformToFollow = target;
        // Takes the larger of the two components, and only localScale.x is changed, to fifty times
        // that size.
        if (!(myScale.x > myScale.y))
            size = myScale.x;
        else
            size = myScale.y;
        UnityEngine.Vector3 localScale = meshTransform.localScale;
        localScale.x = size * 50;
        meshTransform.localScale = localScale;
    }
    public virtual void Hide()
    {
        UnityEngine.Vector3 position = meshTransform.position;
        // Moves the caster 100 units up instead of disabling its renderer; the next Update sets y
        // back to the target's y.
        position.y += 100;
        meshTransform.position = position;
    }
    public virtual void SwitchLoop()
    {
    }
    public virtual void Update()
    {
        if (frameCounter == 2)
            frameCounter = 0;
        // Follows the target on x and y only; z keeps its own value, which the sun vector below
        // also uses.
        UnityEngine.Vector3 position = meshTransform.position;
        position.x = transformToFollow.position.x;
        meshTransform.position = position;
        position = meshTransform.position;
        position.y = transformToFollow.position.y;
        meshTransform.position = position;
        // Vector from the caster to the sun, flattened into the caster's own z plane; local +z is
        // then rotated onto it.
        tmp = new UnityEngine.Vector3(sunTransform.position.x, sunTransform.position.y, meshTransform.position.z) - meshTransform.position;
        meshTransform.rotation = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0f, 0f, 1f), tmp);
        // A sun with positive x offset and one with negative x offset get mirrored z and y angles;
        // when tmp.x is exactly 0 neither branch runs and the FromToRotation result is kept.
        if (!(tmp.x <= 0))
        {
            UnityEngine.Vector3 eulerAngles = meshTransform.eulerAngles;
            eulerAngles.z = -90;
            meshTransform.eulerAngles = eulerAngles;
            eulerAngles = meshTransform.eulerAngles;
            eulerAngles.y = 90;
            meshTransform.eulerAngles = eulerAngles;
        }
        else if (!(tmp.x >= 0))
        {
            UnityEngine.Vector3 eulerAngles = meshTransform.eulerAngles;
            eulerAngles.z = 90;
            meshTransform.eulerAngles = eulerAngles;
            eulerAngles = meshTransform.eulerAngles;
            eulerAngles.y = -90;
            meshTransform.eulerAngles = eulerAngles;
        }
        // Exact float comparisons: y is forced to 180 or 0 only when the x angle reads exactly 90
        // or 270.
        if (meshTransform.eulerAngles.x == 90)
        {
            UnityEngine.Vector3 eulerAngles = meshTransform.eulerAngles;
            eulerAngles.y = 180;
            meshTransform.eulerAngles = eulerAngles;
        }
        else if (meshTransform.eulerAngles.x == 270)
        {
            UnityEngine.Vector3 eulerAngles = meshTransform.eulerAngles;
            eulerAngles.y = 0;
            meshTransform.eulerAngles = eulerAngles;
        }
        if (frameCounter == 0)
            thisMesh = myMesh;
        else
            thisMesh = myMesh2;
        // Each far vertex is its base vertex pushed away from the sun by 20 times their xy offset.
        // Example: a base at world (1, 0) with the sun at (0, 5) gives dir (1, -5) and a far point
        // of (21, -100), stored back in local space as vertex 3; vertex 1 gives vertex 2 the same
        // way.
        tmp = meshTransform.TransformPoint(thisVertices[0]);
        dir = tmp - sunTransform.position;
        dir.z = 0;
        tmp += dir * 20f;
        thisVertices[3] = meshTransform.InverseTransformPoint(tmp);
        tmp = meshTransform.TransformPoint(thisVertices[1]);
        dir = tmp - sunTransform.position;
        dir.z = 0;
        tmp += dir * 20f;
        thisVertices[2] = meshTransform.InverseTransformPoint(tmp);
        thisVertices[2] = meshTransform.InverseTransformPoint(tmp);
        v2 = thisVertices[2];
        v3 = thisVertices[3];
        // The shared array is assigned to whichever mesh this frame selected, and that mesh is
        // then set on the MeshFilter.
        thisMesh.vertices = thisVertices;
        meshFilter.mesh = thisMesh;
        frameCounter++;
    }
    /// <summary>
    /// Clamped interpolation: howMuch below 0 returns from, above 1 returns to. Example: from 2, to
    /// 6, howMuch 0.25 gives 4 * 0.25 + 2 = 3. A NaN howMuch fails the first test and returns from.
    /// </summary>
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
