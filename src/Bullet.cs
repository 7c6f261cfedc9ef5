/*
 * Ends a projectile after a set number of hits on objects tagged Wall or OuterWall, or when it
 * enters a Player trigger, where it kills that player. Either way DestroyBullet raises
 * BulletDestroyed and then destroys the object.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private float speed=12;
    [SerializeField]
    private int bounceRate = 8;
    [SerializeField]
    private Rigidbody2D rigid;
    private bool gameObjectIsActive = true;
    public event Action BulletDestroyed;

   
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
        if (other.gameObject.CompareTag("Player")&&gameObjectIsActive==true)
        {
            // Cleared before the kill because Destroy takes effect only at the end of the frame,
            // so another trigger entry in the meantime can neither kill again nor raise the event
            // twice.
            gameObjectIsActive = false;
            Debug.Log("Player hit");
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyBullet();

        }
    }
    private void DestroyBullet()
    {
        BulletDestroyed?.Invoke();
        Destroy(gameObject);
    }
}
