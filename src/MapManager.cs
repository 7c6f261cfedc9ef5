using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Caches every MapTile-tagged object once and gives each Ground-tagged object a random ground
/// sprite. It then serves random tiles and spawn points from that cache. A spawn point is the
/// tile's child named Spawn. For player spawns, tiles are split by their x position relative to
/// mapDivider.
/// </summary>
public class MapManager : Singelton<MapManager>
{
    [SerializeField]
    private MapSpriteCollection mapSpriteCollection;
    [SerializeField]
    private Transform mapDivider;
    private GameObject[] mapTiles;
    public GameObject[] MapTiles { get { return mapTiles; } }
    private GameObject[] groundSprites;
    public bool hasMapTiles { get; set; }

    /// <summary>
    /// Runs in Awake, so the tiles are cached before any scene object's Start asks for spawns, such
    /// as GameManager spawning players.
    /// </summary>
    private void Awake()
    {
        GetAllMapTiles();
        SetMapSprites();
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void GetAllMapTiles()
    
    {
        mapTiles = GameObject.FindGameObjectsWithTag("MapTile");
        Debug.Log(mapTiles.Length);
    }
    private void SetMapSprites()
    {
        groundSprites=GameObject.FindGameObjectsWithTag("Ground");
        foreach (GameObject tile in groundSprites)
        {
            tile.GetComponentInChildren<SpriteRenderer>().
                sprite = mapSpriteCollection.ground[UnityEngine.Random.Range(0, mapSpriteCollection.ground.Length)];
        }
    }
    public GameObject GetRandomTile()
    {
        return mapTiles[UnityEngine.Random.Range(0, mapTiles.Length)];
    }
    public Transform GetRandomTileSpawn()
    {
        return mapTiles[UnityEngine.Random.Range(0, mapTiles.Length)].transform.Find("Spawn");
    }
    public List<Transform> GetPossiblePlayerSpawns(int playerAmount)
    {
        List<Transform> leftSpawns = new List<Transform>();
        List<Transform> rightSpawns = new List<Transform>();
        List<Transform> playerSpawns = new List<Transform>();
        foreach (GameObject tile in mapTiles)
        {
            // A tile whose x equals the divider's exactly goes into neither list.
            if (tile.transform.position.x>mapDivider.position.x)
            {
                rightSpawns.Add(tile.transform.Find("Spawn"));
            }
            else if (tile.transform.position.x < mapDivider.position.x)
            {
                leftSpawns.Add(tile.transform.Find("Spawn"));
            }
          
        }
        for (int i = 0; i < playerAmount; i++)
        {
            // This is integer division. With 2 players, i=0 is below 1 and gets a right-side
            // spawn, and i=1 gets a left one. With 3 players, only i=0 goes right. Picking from an
            // empty side list throws.
            if (i<playerAmount/2)
            {
                playerSpawns.Add(rightSpawns[UnityEngine.Random.Range(0,rightSpawns.Count)]);
            }
            else
            {
                playerSpawns.Add(leftSpawns[UnityEngine.Random.Range(0, leftSpawns.Count)]);
            }
        }
        return playerSpawns;
    }
}
