/*
 * Fires a NukeMissile and lets the same fire key detonate it early. Shoot records the owner's fire
 * key, subscribes to NukeDestroyed and starts a short lockout. Update counts the lockout down and
 * then, on a key press, detonates the nuke and calls owner.ResetWeapon. HandleNukeDestroyed
 * re-enables firing and ends detonation.
 */
using UnityEngine;

public class Nuke : Weapon
{
    [SerializeField] float bulletSpeed = 40;
    float minTimeToDetonate = 0.5f;

    Transform bulletSpawnpoint;
    NukeMissile nuke;
    bool canBeDetonated = false;
    float timeCounter = 0;

    KeyCode playerFiringButton;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // The key is ignored for minTimeToDetonate after the shot; e.g. a press 0.3 s after firing
        // does nothing, and one at 0.6 s detonates.
        if(timeCounter > 0 && canBeDetonated)
        {
            timeCounter -= Time.deltaTime;
        }
        else if(canBeDetonated && Input.GetKeyDown(playerFiringButton))
        {
            // Only a nuke still in flight is detonated: its destruction clears canBeDetonated.
            nuke.Detonate();
            owner.ResetWeapon();
        }
    }

    public override void Shoot()
    {
        base.Shoot();

        playerFiringButton = owner.GetComponent<PlayerShoot>().GetFireInput();

        GameObject spawnedBullet = Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
        nuke = spawnedBullet.GetComponent<NukeMissile>();

        nuke.NukeDestroyed += HandleNukeDestroyed;

        spawnedBullet.GetComponent<Rigidbody2D>().velocity = -spawnedBullet.transform.up * bulletSpeed;
        canShoot = false;

        canBeDetonated = true;
        timeCounter = minTimeToDetonate;
    }

    private void HandleNukeDestroyed()
    {
        Debug.Log("Nuke was destroyed");
        canShoot = true;
        canBeDetonated = false;
        nuke.NukeDestroyed -= HandleNukeDestroyed;
    }
}
