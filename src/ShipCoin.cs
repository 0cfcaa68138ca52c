/*
 * Pickup coin that credits whichever player touches it. Start caches the components, puts the
 * object on layer 13 and turns the collider off; the collider is turned on when the coin becomes
 * visible, and Place moves the coin and shows it again. A trigger from layer 29 credits player1
 * and one from layer 30 credits player2, and either hides the coin and marks it unused.
 */
using System;

[Serializable()]
public class ShipCoin : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform myTransform;
    public UnityEngine.Renderer myRenderer;
    public UnityEngine.Collider myCollider;
    public bool beingUsed;
    private UnityEngine.GameObject thisGO;
    private GameGod gameGod;
    public virtual void Awake()
    {
        enabled = true;
    }
    public virtual void Start()
    {
        myTransform = transform;
        myCollider = collider;
        myRenderer = (UnityEngine.Renderer)GetComponent("Renderer");
        gameGod = GameGod.instance;
        gameObject.layer = 13;
        myCollider.enabled = false;
    }
    public virtual void OnBecameVisible()
    {
        collider.enabled = true;
    }
    public virtual void OnTriggerEnter(UnityEngine.Collider c)
    {
        thisGO = c.gameObject;
        if (thisGO.layer == 29)
        {
            gameGod.player1.CoinPicked();
            beingUsed = false;
            myRenderer.enabled = false;
            myCollider.enabled = false;
        }
        if (thisGO.layer == 30)
        {
            gameGod.player2.CoinPicked();
            beingUsed = false;
            myRenderer.enabled = false;
            myCollider.enabled = false;
        }
    }
    public virtual void Place(UnityEngine.Vector2 v)
    {
        // The Vector2 becomes the position, with z set to 0.
        myTransform.position = v;
        beingUsed = true;
        myRenderer.enabled = true;
        myCollider.enabled = true;
    }
    public virtual UnityEngine.Vector3 Subtract2d(UnityEngine.Vector2 v, UnityEngine.Vector2 v2)
    {
        return new UnityEngine.Vector3(v.x - v2.x, v.y - v2.y, 0f);
    }
    public virtual float SqrMagnitude2d(UnityEngine.Vector2 v)
    {
        return v.x * v.x + v.y * v.y;
    }
    public virtual float MathAbs(float f)
    {
        // Negative values are flipped; a NaN input also fails the test and stays NaN.
        if (!(f >= 0))
            f *= -1;
        return f;
    }
    public virtual void Main()
    {
    }
}
