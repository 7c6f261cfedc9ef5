/*
 * Moves a spinning fragment that is destroyed after wallhits collisions with Wall or OuterWall, on
 * touching a player, or after timeUntilCleanUp seconds, raising BulletDestroyed first. Entering a
 * Wall trigger pauses its linear velocity for one second and then restores the saved velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class NukeFragment : MonoBehaviour
{
    [SerializeField] int wallhits = 3;
    [SerializeField] float timeUntilCleanUp = 10;
    [SerializeField] GameObject sprite;
    [SerializeField] float spriteRotateSpeed = 2f;

    Vector2 savedVelocity;
    float savedVelocityAngle;
    Rigidbody2D rigid;

    public event Action BulletDestroyed;

    // Start is called before the first frame update
    void Start()
    {
        rigid = transform.GetComponent<Rigidbody2D>();
        StartCoroutine(CleanUpGameObject());
    }

    // Update is called once per frame
    void Update()
    {
        sprite.transform.Rotate(0f, 0f, spriteRotateSpeed * Time.deltaTime); //Weeee
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("Wall") || other.gameObject.CompareTag("OuterWall"))
        {
            wallhits -= 1;
            // With the default of 3, the third wall collision destroys the fragment.
            if(wallhits == 0)
            {
                DestroyBullet();
            }
        }
    }

    //Freeze in time when frag hits wall
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Wall"))
        {
            // Velocity is saved before StopFragmentMovement zeroes it; angular velocity is not
            // zeroed, only saved and written back after the pause.
            savedVelocity = rigid.velocity;
            savedVelocityAngle = rigid.angularVelocity;
            StartCoroutine(StopFragmentMovement());
        }

        if (other.gameObject.CompareTag("Player")) // A player is hit
        {
            Debug.Log("Player hit");
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyBullet();
        }
    }

    IEnumerator StopFragmentMovement()
    {
        Debug.Log("Freeze velocity");

        rigid.velocity = Vector2.zero;

        yield return new WaitForSeconds(1);

        rigid.angularVelocity = savedVelocityAngle;
        rigid.velocity = savedVelocity;
        Debug.Log("Velocity reset");
    }


    IEnumerator CleanUpGameObject()
    {
        // Destroying the object also stops this coroutine, so an earlier destruction cancels the
        // timed one.
        yield return new WaitForSeconds(timeUntilCleanUp);
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        BulletDestroyed?.Invoke();
        Destroy(gameObject);
    }
}
