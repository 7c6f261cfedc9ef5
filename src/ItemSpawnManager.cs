/*
 * Spawns item pickups in an endless loop at random intervals. Each pickup goes on the Spawn child
 * of a random map tile and carries a WeaponItem picked at random from the inspector array. The
 * loop is a coroutine started in Start, so it ends if this object is deactivated or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawnManager : Singelton<ItemSpawnManager>
{
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField]
    private float minitemSpawnInterval=3f;
    [SerializeField]
    private float maxitemSpawnInterval=8f;
    [SerializeField]
    private WeaponItem[] weaponItems;
    private float itemSpawnInterval;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnItemInterval());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void SpawnItem()
    {
        Transform tileSpawn = Singelton<MapManager>.Instance.GetRandomTileSpawn();
        // The int Random.Range excludes its upper bound, so the index runs from 0 to Length−1; an
        // empty array throws here.
        WeaponItem weaponPowerUp = weaponItems[Random.Range(0, weaponItems.Length)];
        GameObject itemSpawned= Instantiate(itemPrefab, tileSpawn.position, Quaternion.identity);
        itemSpawned.GetComponent<Item>().ReadItemData(weaponPowerUp);
        

    }
    private IEnumerator SpawnItemInterval()
    {
        while (true)
        {
            itemSpawnInterval = Random.Range(minitemSpawnInterval, maxitemSpawnInterval);
            yield return new WaitForSeconds(itemSpawnInterval);
            SpawnItem();
        }
    }
}
