/*
 * Reads this tank's fire key every frame and calls Shoot on the player's current Weapon when that
 * weapon reports CanShoot. Single-shot weapons fire once per key press, and rapid-fire weapons
 * fire on every frame the key is held.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public bool canShoot { get; set; }
    
    [SerializeField]
    private GameObject bulletPrefab;
    [SerializeField]
    private Transform bulletSpawnpoint;
    [SerializeField]
    private float bulletSpeed = 90f;
    
    Bullet bullet;
    private Player player;

    KeyCode firingButton;

    // Start is called before the first frame update
    void Start()
    {
        player = transform.GetComponent<Player>();
        // The key is chosen once from PlayerID, so SetPlayerInfo must run before Start.
        // GameManager calls it right after Instantiate. Any PlayerType other than Player1 gets
        // RightControl.
        firingButton = GetFireInput();
    }

    // Update is called once per frame
    void Update()
    {
        // The weapon script is read fresh each frame, so a weapon swapped in by a pickup is used
        // from the next frame.
        if (player.CurrentWeaponScript.FireTypeProp ==Weapon.FireType.SingleShot)
        {
            if (Input.GetKeyDown(firingButton))
            {
                if (player.CurrentWeaponScript.CanShoot())
                {
                    player.CurrentWeaponScript.Shoot();
                }
            }
        }
        else if(player.CurrentWeaponScript.FireTypeProp == Weapon.FireType.RapidFire)
        {          
            if (Input.GetKey(firingButton))
            {
                if (player.CurrentWeaponScript.CanShoot())
                {
                    player.CurrentWeaponScript.Shoot();
                }
            }
        }        
    }
    public KeyCode GetFireInput()
    {
        if (player.PlayerID==Player.PlayerType.Player1)
        {
            return KeyCode.F;
        }
        else
        {
            Debug.Log("Player Two tries to fire");
            return KeyCode.RightControl;
        }
    }


}
