/*
 * Counts down timeToDetonate seconds and then splits into fragCount fragments, or splits earlier
 * when Detonate is called from outside. Touching a player kills it and removes the slug without
 * fragments. SlugDestroyed is raised before each destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Slug : MonoBehaviour
{
    [SerializeField] float timeToDetonate = 4f;
    [SerializeField] int fragCount = 5;
    [SerializeField] float fragSpeed = 1;
    [SerializeField] GameObject fragmentPrefab;
    public event Action SlugDestroyed;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CountDown());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player")) // A player is hit
        {
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyBullet();
        }
    }

    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(timeToDetonate);
        Detonate();
    }

    public void Detonate()
    {
        // DestroyBullet runs first, yet fragments still spawn at this position because Destroy
        // only takes effect after the current frame; their 2D speeds vary up to fragSpeed.
        DestroyBullet();

        for (int i = 0; i < fragCount; i++)
        {
            GameObject frag = Instantiate(fragmentPrefab, transform.position, transform.rotation);
            Vector2 s = UnityEngine.Random.onUnitSphere;
            frag.GetComponent<Rigidbody2D>().velocity = s * fragSpeed;
        }
    }

    private void DestroyBullet()
    {
        SlugDestroyed?.Invoke();
        Destroy(gameObject);
    }
}
