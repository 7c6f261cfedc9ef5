/*
 * Holds a tank's identity, weapon slot and death. SetPlayerInfo sets the PlayerType and the
 * chassis sprite. SetCurrentWeapon instantiates a weapon prefab on the cannon mount and caches its
 * Weapon component, which PlayerShoot reads. KillPlayer stops movement, raises the instance event
 * and both static events, then destroys the object.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum PlayerType
    {
        Player1 = 1,
        Player2 = 2
    }
    public PlayerType PlayerID { get; set; }
    [SerializeField]
    private Sprite[] chassieSprites;
    [SerializeField]
    private SpriteRenderer chassie;
    [SerializeField]
    private Transform cannonMountpoint;
    [SerializeField]
    private int playerId;

    [SerializeField]
    private GameObject startingWeapon;
    private GameObject currentWeapon;

    public Weapon CurrentWeaponScript { get; set; }

    public GameObject CurrentWeapon => currentWeapon;


    public event Action<PlayerType> OnPlayerKilled;
    public static event Action PlayerExplosion;
    public static event Action<PlayerType> PlayerDeath;

    // Start is called before the first frame update
    void Start()
    {
        // Equips the starting weapon only if none was set before Start, so a weapon given earlier
        // is kept.
        if (!currentWeapon)
        {
            SetCurrentWeapon(startingWeapon);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetPlayerInfo(int playerType)
    {
        PlayerID = (PlayerType)playerType;
        // playerType is 1-based like the enum values, so 1 selects chassieSprites[0]; a value
        // outside the array throws.
        chassie.sprite = chassieSprites[playerType - 1];
    }

    public void KillPlayer()
    {
        Debug.Log("Player killed");
        transform.GetComponent<PlayerMovement>().DisablePlayerMovement();
        OnPlayerKilled?.Invoke(PlayerID);
        PlayerExplosion?.Invoke();
        // These events are static, so the camera and GameManager hear of any player's death
        // without holding a reference to it.
        PlayerDeath?.Invoke(PlayerID);
        Destroy(gameObject);
    }
    public void SetCurrentWeapon(GameObject newWeapon)
    {
        // Unity's bool test is false for a missing or destroyed object, so an old weapon is
        // destroyed only when one is there.
        if (currentWeapon)
        {
            CurrentWeaponScript.DestroyWeapon();
        }
        currentWeapon = Instantiate(newWeapon, cannonMountpoint.position, cannonMountpoint.rotation);
        currentWeapon.transform.parent = cannonMountpoint;
        CurrentWeaponScript = currentWeapon.GetComponent<Weapon>();
        currentWeapon.transform.position = cannonMountpoint.position;
    }
    public void ResetWeapon()
    {
        Debug.Log($"{PlayerID} has weapon reset");
        SetCurrentWeapon(startingWeapon);
    }
}
