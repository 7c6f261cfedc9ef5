/*
 * Fires bullets with a random aim spread until ammo runs out, at most one every timeUntilNextShot
 * seconds. Shoot spawns a MiniBullet, clears canShoot, spends a round and restarts timeCounter.
 * Update counts timeCounter down and sets canShoot again once it reaches zero, and calls
 * owner.ResetWeapon when ammo is zero or below.
 */
using UnityEngine;

public class Minigun : Weapon
{
    [SerializeField] float bulletSpeed  = 50;
    [SerializeField] int ammo = 40;
    [SerializeField] float timeUntilNextShot = 0.2f;

    [Header("Aim offset")]
    [SerializeField] float xOffset = 0.5f;
    [SerializeField] float yOffset = 0.5f;

    Transform bulletSpawnpoint;
    MiniBullet bullet;
    float timeCounter = 0;

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        if(ammo > 0)
        {
            if(timeCounter <= 0)
            {
                canShoot = true;
            }
            else
            {
                timeCounter -= Time.deltaTime;
            }
        }
        else
        {
            owner.ResetWeapon();
        }
    }

    public override void Shoot()
    {
        base.Shoot();

        GameObject spawnedBullet = Instantiate(projectile, projectileSpawnPoint.position, projectileSpawnPoint.rotation);
        bullet = spawnedBullet.GetComponent<MiniBullet>();

        bullet.BulletDestroyed += HandleBulletDestroyed;

        Rigidbody2D rigid = spawnedBullet.GetComponent<Rigidbody2D>();
        // Each axis is offset independently within ±xOffset and ±yOffset, so speed varies as well
        // as direction; e.g. an offset of (0.5, -0.2) at bulletSpeed 50 adds (25, -10) to the
        // velocity.
        Vector3 offset = new Vector3(Random.Range(-xOffset, xOffset), Random.Range(-yOffset, yOffset));

        rigid.velocity = (-spawnedBullet.transform.up+offset) * bulletSpeed;
        canShoot = false;

        ammo -= 1;
        timeCounter = timeUntilNextShot;
    }

    private void HandleBulletDestroyed()
    {
        Debug.Log("Bullet was destroyed");
        bullet.BulletDestroyed -= HandleBulletDestroyed;
    }
}
