/*
 * Raises CollisionEntered on collision with a Wall-tagged object; PlayerMovement uses it to block
 * driving.
 */
using System;
using UnityEngine;

public class ChassieCollisionCheck : MonoBehaviour
{
    public event Action CollisionEntered;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Wall"))
        {
            CollisionEntered?.Invoke();
        }
    }
}
