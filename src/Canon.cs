using UnityEngine;

/// <summary>
/// Allows one bullet at a time; the next shot waits until the current bullet reports it has been
/// destroyed.
/// </summary>
public class Canon : Weapon
{
    [SerializeField] float bulletSpeed  = 50;

    Transform bulletSpawnpoint;
    Bullet bullet;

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
        bullet = spawnedBullet.GetComponent<Bullet>();

        bullet.BulletDestroyed += HandleBulletDestroyed;

        // Projectiles move along the spawn point's negative up axis at bulletSpeed units per
        // second.
        spawnedBullet.GetComponent<Rigidbody2D>().velocity = -spawnedBullet.transform.up * bulletSpeed;
        canShoot = false;
    }

    private void HandleBulletDestroyed()
    {
        Debug.Log("Bullet was destroyed");
        canShoot = true;
        bullet.BulletDestroyed -= HandleBulletDestroyed;
    }
}
