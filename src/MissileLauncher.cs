using UnityEngine;

/// <summary>
/// Fires a homing Missile aimed at the first player whose ID differs from the owner's.
/// </summary>
public class MissileLauncher : Weapon
{
    [SerializeField] float bulletSpeed = 50;

    Transform bulletSpawnpoint;
    Missile missile;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void Shoot()
    {
        base.Shoot();
        Debug.Log($"Owner: {owner.PlayerID}");
        GameObject potentialTarget = IdentifyTarget();
        // With no opposing player there is nothing to aim at, and no missile is fired.
        if (potentialTarget == null) return;
        Debug.Log($"PottentialTarget: {potentialTarget.GetComponent<Player>().PlayerID} WeaponOwner: {owner.PlayerID}");

        GameObject bulletObject = Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
        missile = bulletObject.GetComponent<Missile>();
        missile.target = potentialTarget.transform;

        missile.MissileDestroyed += HandleMissileDestroyed;
        canShoot = false;
    }

    private GameObject IdentifyTarget()
    {
        // Tag search order decides the target; with more than two players, the first non-owner
        // found is chosen.
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            if(player.GetComponent<Player>().PlayerID != owner.PlayerID)
            {
                return player;
            }
        }

        return null;
    }

    private void HandleMissileDestroyed()
    {
        Debug.Log("Missile was destroyed");
        // Only one missile can be in flight; firing is re-enabled when it is destroyed.
        canShoot = true;
        missile.MissileDestroyed -= HandleMissileDestroyed;
    }
}
