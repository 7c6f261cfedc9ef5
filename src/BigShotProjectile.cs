/*
 * Destroys the projectile after a set number of hits on objects tagged OuterWall, or when it
 * enters a Player trigger, where it first kills that player. Both paths go through DestroyBullet,
 * which raises BigShotDestroyed and then destroys the object.
 */
using System;
using UnityEngine;

public class BigShotProjectile : MonoBehaviour
{
    public event Action BigShotDestroyed;
    [SerializeField]
    private int bounceRate = 8;
    private bool gameObjectIsActive = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("OuterWall"))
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
        if (other.gameObject.CompareTag("Player") && gameObjectIsActive==true)
        {
            gameObjectIsActive= false;
            Debug.Log("Player hit");
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyBullet();

        }
    }
    private void DestroyBullet()
    {
        BigShotDestroyed?.Invoke();
        Destroy(gameObject);
    }
}
