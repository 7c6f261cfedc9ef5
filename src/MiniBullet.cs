/*
 * A projectile that ends in one of three ways, whichever comes first. It ends after a set number
 * of hits on Wall or OuterWall objects, or on entering a Player trigger, where it kills that
 * player, or after timeUntilDestruction seconds. Every ending goes through DestroyBullet, which
 * raises BulletDestroyed and then destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBullet : MonoBehaviour
{
    [SerializeField]
    private float speed = 12;
    [SerializeField]
    private int bounceRate = 8;
    [SerializeField]
    private Rigidbody2D rigid;
    [SerializeField]
    private float timeUntilDestruction=12;
    /// <summary>
    /// Cleared before the kill, so a repeat trigger entry before the end-of-frame Destroy can
    /// neither kill again nor raise the event twice.
    /// </summary>
    private bool gameObjectIsActive = true;
    public event Action BulletDestroyed;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyAfterTime());
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Wall") || other.gameObject.CompareTag("OuterWall"))
        {
            bounceRate--;
            if (bounceRate == 0)
            {
                DestroyBullet();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Something hit");
        if (other.gameObject.CompareTag("Player") && gameObjectIsActive == true)
        {
            gameObjectIsActive = false;
            Debug.Log("Player hit");
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyBullet();

        }
    }
    private IEnumerator DestroyAfterTime()
    {
        yield return new WaitForSeconds(timeUntilDestruction);
        // The timeout also raises BulletDestroyed, so listeners get the same event for a timeout
        // as for a hit.
        DestroyBullet();
    }
    private void DestroyBullet()
    {
        BulletDestroyed?.Invoke();
        Destroy(gameObject);
    }
}
