/*
 * Fires a single BigShotProjectile along the spawn point's negative up axis at bulletSpeed, and
 * keeps canShoot false until that projectile raises BigShotDestroyed. Shoot subscribes
 * HandleBulletDestroyed, which re-enables firing and unsubscribes from the stored bullet.
 */
using UnityEngine;

public class BigShot : Weapon
{
    [SerializeField] float bulletSpeed  = 50;

    Transform bulletSpawnpoint;
    BigShotProjectile bullet;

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

        GameObject spawnedBullet = Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
        bullet = spawnedBullet.GetComponent<BigShotProjectile>();

        bullet.BigShotDestroyed += HandleBulletDestroyed;

        spawnedBullet.GetComponent<Rigidbody2D>().velocity = -spawnedBullet.transform.up * bulletSpeed;
        // Only HandleBulletDestroyed sets this back to true.
        canShoot = false;
    }

    private void HandleBulletDestroyed()
    {
        canShoot = true;
        bullet.BigShotDestroyed -= HandleBulletDestroyed;
    }
}
