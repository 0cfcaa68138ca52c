/*
 * Draws a shadow as a four-bone skinned quad. The two lower corners sit at a followed object and
 * the two upper corners are extruded away from a sun point. KickStart builds the quad and bones
 * and must run before SetTransformToFollow, Hide or UpdateMesh, which use meshRenderer,
 * meshTransform and bones. SetTransformToFollow picks the target and size. Each UpdateMesh call
 * moves the caster onto the target, turns it away from the sun and repositions the bones, either
 * all four at once or one side per call.
 */
using UnityEngine;

[System.Serializable]
public class ShadowCaster : MonoBehaviour {
	
	public Transform myTransform;
	public Material myMaterial;
	
	private Transform myMeshTransform;
	private Transform meshTransform;
	private Mesh myMesh;
	private Mesh myMesh2;
	private Mesh thisMesh;
	private SkinnedMeshRenderer meshRenderer;
	private MeshFilter meshFilter;
	private Vector3 tmp;
	private Vector3 tmp2;
	private Vector3[] thisVertices;
	private float size;
	private Vector3 dir;
	private Vector3 centerOffset;
	private float heightDif;
	private Transform[] bones;
	private Matrix4x4[] bindPoses;
	private BoneWeight[] weights;
	private Vector3 myEuler;
	private float myZ;
	/// <summary>
	/// When set, every UpdateMesh moves all four bones; otherwise a distant sun alternates between
	/// the left and right pairs.
	/// </summary>
	private bool precise;
	private bool stable;
	private bool destroying;
	private Vector3 lastPosition;
	public Transform transformToFollow;
	/// <summary>
	/// Forces one full four-bone update on the first UpdateMesh after retargeting.
	/// </summary>
	private bool justSet;
	
	/// <summary>
	/// Cycles 0,1 within UpdateMesh to choose which side updates in the alternating mode.
	/// </summary>
	private int frameCounter;
	
	private Vector3 sunPosition;
	private Vector3 newLocation;
	
	public bool perfectMode;

	public virtual void KickStart () {

		// The HD preference forces perfect mode, which makes every later target precise.
		if (EncryptedPlayerPrefs.GetInt("HD") == 1) perfectMode = true;
		
		meshRenderer = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		myMesh = meshFilter.mesh;
		meshTransform = transform;
		
		// Unit quad in local space: vertices 0 and 1 form the bottom edge at y 0, vertices 2 and 3
		// the top edge at y 1.
		myMesh2 = new Mesh();
		myMesh2.vertices = new Vector3[] {
			new Vector3(-1, 0, 0),
			new Vector3(1, 0, 0),
			new Vector3(-1, 1, 0),
			new Vector3(1, 1, 0),
		};
		myMesh2.uv = new Vector2[] {
			new Vector2(0, 0),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(1, 1),
		};
		myMesh2.triangles = new int[] {
			0, 1, 2,
			1, 3, 2
		};
		
		myMesh2.RecalculateNormals();
		
		//create the four bone weights
		weights = new BoneWeight[4];
		// Each vertex follows exactly one bone with the same index at full weight, so moving a
		// bone moves just that corner.
		weights[0].boneIndex0 = 0;   weights[0].weight0 = 1;
		weights[1].boneIndex0 = 1;   weights[1].weight0 = 1;
		weights[2].boneIndex0 = 2;   weights[2].weight0 = 1;
		weights[3].boneIndex0 = 3;   weights[3].weight0 = 1;
		
		myMesh2.boneWeights = weights;
		
		// Create 4 Transforms as the 4 Bones of the Mesh
		bones = new Transform[4];
		bindPoses = new Matrix4x4[4];
		
		bones[0] = new GameObject("Lower").transform;
		bones[0].parent = meshTransform;
		bones[0].localRotation = Quaternion.identity;
		bones[0].localPosition = new Vector3(-1,0,0);
		
		// Bind poses are taken while each bone sits on its vertex under meshTransform, so the quad
		// renders undeformed until bones move.
		bindPoses[0] = bones[0].worldToLocalMatrix * meshTransform.localToWorldMatrix;
		
		bones[1] = new GameObject("Lower").transform;
		bones[1].parent = meshTransform;
		bones[1].localRotation = Quaternion.identity;
		bones[1].localPosition = new Vector3(1,0,0);

		
		bindPoses[1] = bones[1].worldToLocalMatrix * meshTransform.localToWorldMatrix;
		
		bones[2] = new GameObject("Upper").transform;
		bones[2].parent = meshTransform;
		bones[2].localRotation = Quaternion.identity;
		bones[2].localPosition = new Vector3(-1,1,0);
		
		bindPoses[2] = bones[2].worldToLocalMatrix * meshTransform.localToWorldMatrix;
		
		bones[3] = new GameObject("Upper").transform;
		bones[3].parent = meshTransform;
		bones[3].localRotation = Quaternion.identity;
		bones[3].localPosition = new Vector3(1,1,0);
		
		bindPoses[3] = bones[3].worldToLocalMatrix * meshTransform.localToWorldMatrix;
		
		myMesh2.bindposes = bindPoses;
		
		meshRenderer.bones = bones;
		meshRenderer.sharedMesh = myMesh2;
		meshRenderer.sharedMaterial = myMaterial;
		
		// Detached so corner positions are set in world space independent of the caster's own
		// rotation; Die has to destroy them separately.
		bones[0].parent = null;
		bones[1].parent = null;
		bones[2].parent = null;
		bones[3].parent = null;

		thisMesh = myMesh2;
		meshRenderer.updateWhenOffscreen = true;
		lastPosition = myTransform.position;
		bones[1].position = meshTransform.position + meshTransform.TransformDirection(Vector3.right*size*0.5f);
		bones[0].position = meshTransform.position + meshTransform.TransformDirection(-Vector3.right*size*0.5f);
		// Base depth kept for later UpdateMesh calls, which offset it by the sun's horizontal
		// distance.
		myZ = meshTransform.position.z;
	}

	public virtual void Die () {
		if (bones != null)
			for (int i = 0; i < bones.Length; i++)
				Destroy(bones[i].gameObject);
		Destroy(gameObject);
	}

	/// <summary>
	/// For myScale (2,-3) the signed minimum -3 is chosen and size becomes 3. Position snaps to the
	/// target's x and y while keeping z.
	/// </summary>
	public virtual void SetTransformToFollow (Transform target, Vector2 myScale, bool isPrecise, bool isStable) {
		transformToFollow = target;
		stable = isStable;
		if (myScale.x > myScale.y)
			size = myScale.y;
		else size = myScale.x;
		size = Mathf.Abs(size);
		meshTransform.position = new Vector3(transformToFollow.position.x, meshTransform.position.y, meshTransform.position.z);
		meshTransform.position = new Vector3(meshTransform.position.x, transformToFollow.position.y, meshTransform.position.z);
		meshRenderer.enabled = true;
		precise = isPrecise;
		justSet = true;
		if (perfectMode)
			precise = true;
	}

	/// <summary>
	/// Returns stable so the caller knows whether the shadow stayed visible.
	/// </summary>
	public virtual bool Hide () {
		if (!stable)
			if (meshRenderer != null)
				meshRenderer.enabled = false;
		return stable;
	}

	/// <summary>
	/// Corners lie 0.1·size either side of the target. Each top corner is its bottom corner plus
	/// 100 times the bottom corner's offset from the sun, clamped to local x ±3.
	/// </summary>
	public virtual void UpdateMesh (Vector3 sun) {
		if (frameCounter == 2)
			frameCounter = 0;
		sunPosition = transformToFollow.position;
		sunPosition = new Vector3(sunPosition.x, sunPosition.y, myZ);
		meshTransform.position = sunPosition;
		tmp = sunPosition;
		sunPosition = sun;
		tmp2 = Subtract2d(sunPosition, tmp);
		
		// Local up points away from the sun, so the quad's top edge extends along the shadow.
		meshTransform.rotation = Quaternion.LookRotation(new Vector3(0,0,-1), -tmp2);
		
		meshTransform.position = new Vector3(meshTransform.position.x,meshTransform.position.y,myZ-(tmp2.x*0.1f));
		if (precise || justSet) {
			tmp = meshTransform.TransformPoint(-Vector3.right*(size*0.1f));
			bones[0].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			// If the extruded corner lies 3 or more local units out sideways, it is replaced by
			// local (-3,10) (or (3,10) on the right), capping the spread.
			if (meshTransform.InverseTransformPoint(tmp).x <= -3)
				tmp = meshTransform.TransformPoint(-3,10,0);
			bones[2].position = tmp;
			tmp = meshTransform.TransformPoint(Vector3.right*(size*0.1f));
			bones[1].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			if (meshTransform.InverseTransformPoint(tmp).x >= 3)
				tmp = meshTransform.TransformPoint(3,10,0);
			bones[3].position = tmp;
			justSet = false;
		}
		else {
			// With the sun within squared distance 0.4 of the target, both sides update every call
			// despite not being precise.
			if (SqrMagnitude2d(tmp2) < 0.4f){
			tmp = meshTransform.TransformPoint(-Vector3.right*(size*0.1f));
			bones[0].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			if (meshTransform.InverseTransformPoint(tmp).x <= -3)
				tmp = meshTransform.TransformPoint(-3,10,0);
			bones[2].position = tmp;
			tmp = meshTransform.TransformPoint(Vector3.right*(size*0.1f));
			bones[1].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			if (meshTransform.InverseTransformPoint(tmp).x >= 3)
				tmp = meshTransform.TransformPoint(3,10,0); 
			bones[3].position = tmp;
		}
		else if (frameCounter == 0) {
			tmp = meshTransform.TransformPoint(-Vector3.right*(size*0.1f));
			bones[0].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			if (meshTransform.InverseTransformPoint(tmp).x <= -3)
				tmp = meshTransform.TransformPoint(-3,10,0);
			bones[2].position = tmp;
		}
		else {
			tmp = meshTransform.TransformPoint(Vector3.right*(size*0.1f));
			bones[1].position = tmp;
			dir = Subtract2d(tmp, sunPosition);
			dir.x *= 100;
			dir.y *= 100;
			tmp += dir;
			if (meshTransform.InverseTransformPoint(tmp).x >= 3)
				tmp = meshTransform.TransformPoint(3,10,0); 
			bones[3].position = tmp;
		}
		
		}
		frameCounter++;
	}
	
	public virtual float SNFloatLerp (float from, float to, float howMuch) {
		if (howMuch < 0) return from;
		else if (howMuch > 1) return to;
		else return (to-from)*howMuch+from;
	}
	
	/// <summary>
	/// Unclamped and keeps from.z, unlike SNFloatLerp.
	/// </summary>
	public virtual Vector3 SNVector3Lerp (Vector3 from, Vector3 to, float howMuch) {
		return new Vector3((to.x-from.x)*howMuch+from.x, (to.y-from.y)*howMuch+from.y, from.z);
	}
	
	public virtual Vector3 Subtract2d (Vector3 v, Vector3 v2) {
		return new Vector3 (v.x - v2.x, v.y - v2.y, 0);
	}
	
	public virtual float SqrMagnitude2d (Vector3 v) {
		return v.x*v.x+v.y*v.y;
	}
	
	public virtual float MathAbs (float f) {
		if (f < 0) f*= -1;
		return f;
	}
}
