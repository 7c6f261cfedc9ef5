/*
 * The base weapon mounted under a player. In Start it finds the owning Player at the root of its
 * hierarchy, allows shooting, and shows sprites[0] for Player1 and sprites[1] for any other
 * player. Shoot is virtual and only logs here.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{

    public enum FireType
    {
        SingleShot,
        RapidFire
    }
    public FireType FireTypeProp { get {return fireType; } }
    
    [SerializeField]
    private SpriteRenderer sprite;
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    protected GameObject projectile;
    [SerializeField]
    protected Sprite CanonSprite;
    [SerializeField]
    protected Transform projectileSpawnPoint;
    [SerializeField]
    protected FireType fireType;
    /// <summary>
    /// False until Start runs, so CanShoot refuses any shot requested before then.
    /// </summary>
    protected bool canShoot;

    protected Player owner;

    private void Awake()
    {
    }
    // Start is called before the first frame update
    protected virtual void Start()
    {
        // transform.root is the top of the hierarchy, so the weapon must already be parented under
        // its Player, as SetCurrentWeapon does right after Instantiate.
        owner = transform.root.GetComponent<Player>();
        Debug.Log(owner.PlayerID);
        canShoot = true;
        SetWeaponSprite();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        
    }
    public virtual void Shoot()
    {  
        Debug.Log("Shoot weapon");
    }
    public bool CanShoot()
    {
        return canShoot;
    }
    private void SetWeaponSprite()
    {
        if (owner.PlayerID == Player.PlayerType.Player1)
        {
            sprite.sprite = sprites[0];
        }
        else
        {
            sprite.sprite = sprites[1];
        }
    }
    public void DestroyWeapon()
    {
        Destroy(gameObject);
    }
}
