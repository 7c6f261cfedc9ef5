/*
 * Counts down timeToDetonate seconds and then bursts into fragCount fragments; Detonate can also
 * be called early from outside. Hitting a player kills it and destroys the missile without
 * fragments. Each destruction raises NukeDestroyed and the static BigBoom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class NukeMissile : MonoBehaviour
{
    [SerializeField] float timeToDetonate = 4f;
    [SerializeField] int fragCount = 100;
    [SerializeField] float fragSpeed = 1;
    [SerializeField] GameObject fragmentPrefab;
    public event Action NukeDestroyed;
    public static event Action BigBoom;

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
        DestroyBullet();

        for (int i = 0; i < fragCount; i++)
        {
            GameObject frag = Instantiate(fragmentPrefab, transform.position, transform.rotation);
            // onUnitSphere is a 3D direction, and keeping only x and y gives fragment speeds from
            // 0 up to fragSpeed. The spawn position is still valid because Destroy only takes
            // effect after the current frame.
            Vector2 s = UnityEngine.Random.onUnitSphere;
            frag.GetComponent<Rigidbody2D>().velocity = s * fragSpeed;
        }
    }

    private void DestroyBullet()
    {
        NukeDestroyed?.Invoke();
        BigBoom?.Invoke();
        Destroy(gameObject);
    }

}
