using UnityEngine;

/// <summary>
/// Fires a Slug that the owner detonates by pressing fire again once the minimum fuse time has
/// passed.
/// </summary>
public class SlugShot : Weapon
{
    [SerializeField] float bulletSpeed = 50;
    float minTimeToDetonate = 0.5f;

    Transform bulletSpawnpoint;
    Slug slug;
    bool canBeDetonated = false;
    float timeCounter = 0;

    KeyCode playerFiringButton;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        // The key is read once in Start, so later changes to the owner's input are not picked up.
        playerFiringButton = owner.GetComponent<PlayerShoot>().GetFireInput();
    }

    // Update is called once per frame
    void Update()
    {
        // The press is ignored until the 0.5-second lockout has elapsed after firing.
        if(timeCounter > 0 && canBeDetonated)
        {
            timeCounter -= Time.deltaTime;
        }
        else if(canBeDetonated && Input.GetKeyDown(playerFiringButton))
        {
            // Only a slug still in flight is detonated: before the first shot and after its
            // destruction canBeDetonated is false.
            slug.Detonate();
            owner.ResetWeapon();
        }
    }

    public override void Shoot()
    {
        base.Shoot();

        GameObject spawnedBullet = Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
        slug = spawnedBullet.GetComponent<Slug>();

        slug.SlugDestroyed += HandleSlugDestroyed;

        spawnedBullet.GetComponent<Rigidbody2D>().velocity = -spawnedBullet.transform.up * bulletSpeed;
        canShoot = false;

        // Arms manual detonation and starts the lockout from this shot.
        canBeDetonated = true;
        timeCounter = minTimeToDetonate;
    }

    private void HandleSlugDestroyed()
    {
        Debug.Log("Slug was destroyed");
        canShoot = true;
        canBeDetonated = false;
        slug.SlugDestroyed -= HandleSlugDestroyed;
    }
}
