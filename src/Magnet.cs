/// <summary>
/// Pulls up to ten layer-21 rigidbodies inside this trigger toward its centre. Entry claims a free
/// slot in four parallel arrays that share an index, exit frees the slot found by instance ID, and
/// every frame pushes each occupied slot.
/// </summary>
[System.Serializable]
public class Magnet : UnityEngine.MonoBehaviour
{
	public UnityEngine.Rigidbody[] thisRigidbody;
	public UnityEngine.Transform myTransform;
	/// <summary>
	/// Marks which indices hold a tracked object; id keeps each object's instance ID and is zero
	/// once freed.
	/// </summary>
	public bool[] slotTaken;
	public int[] id;
	public UnityEngine.Transform[] thisTransform;
	public UnityEngine.GameObject thisGO;
	private int i;
	private int e;
	private int u;
	private int thisID;
	public Magnet()
	{
	}
	public virtual void Awake()
	{
		thisTransform = new UnityEngine.Transform[10];
		thisRigidbody = new UnityEngine.Rigidbody[10];
		slotTaken = new bool[10];
		id = new int[10];
		myTransform = transform;
	}
	public virtual void OnDisable()
	{
		i = 0;
		while(i < 10) {
			slotTaken[i] = false;
			i++;
		}
	}
	public virtual void Update()
	{
		while(u < 10) {
			if (slotTaken[u]) {
				thisRigidbody[u].mass = 0.001f;
				// The explosion centre mirrors the magnet past the object, so the 0.005 force
				// pushes it toward the magnet, within radius 3.
				thisRigidbody[u].AddExplosionForce(thisRigidbody[u].mass * 5, thisTransform[u].position + (thisTransform[u].position - myTransform.position), 3f, 0f);
			}
			u++;
		}
		u = 0;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider c)
	{
		thisGO = c.gameObject;
		if (thisGO.layer == 21) {
			AddCoin(thisGO);
		}
	}
	public virtual void OnTriggerExit(UnityEngine.Collider c)
	{
		thisGO = c.gameObject;
		if (thisGO.layer == 21) {
			RemoveCoin(thisGO);
		}
	}
	public virtual void AddCoin(UnityEngine.GameObject go)
	{
		i = 0;
		// Takes the first free slot; when all ten are taken the object is not tracked.
		while(slotTaken[i] && i < 10) {
			i++;
			if (i > 9) {
				return;
			}
		}
		thisTransform[i] = thisGO.transform;
		thisRigidbody[i] = thisGO.rigidbody;
		thisRigidbody[i].mass = 0.001f;
		id[i] = go.GetInstanceID();
		slotTaken[i] = true;
	}
	public virtual void RemoveCoin(UnityEngine.GameObject go)
	{
		e = 0;
		thisID = go.GetInstanceID();
		while(thisID != id[e] && e < 10) {
			e++;
			if (e > 9) {
				return;
			}
		}
		thisTransform[e] = null;
		// Keeps a tenth of the speed, so 4 becomes 0.4.
		thisRigidbody[e].velocity = thisRigidbody[e].velocity * 0.1f;
		thisRigidbody[e] = null;
		slotTaken[e] = false;
		id[e] = 0;
	}
}
