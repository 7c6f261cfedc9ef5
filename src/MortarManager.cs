/*
 * Instantiates the mortar shell prefab at random points within ±xRange by ±yRange of the world
 * origin. The first shell comes after startTimeDelay, the rest at a repeating interval.
 */
using UnityEngine;

public class MortarManager : MonoBehaviour
{
    [Header("Mortar spawn time")]
    [SerializeField]
    private float startTimeDelay = 4f;   
    [SerializeField]
    private float minTimeToSpawn = 6f;
    [SerializeField]
    private float maxTimeToSpawn = 22f;
    [SerializeField]
    private float speedUpFactor = 0.3f;

    [Header("Spawn Area Settings")]
    [SerializeField]
    private float xRange = 7f;
    [SerializeField]
    private float yRange = 12f;

    [SerializeField]
    private GameObject mortarShellPrefab;
    private int mortarsFired = 0;
    // Start is called before the first frame update
    void Start()
    {
        // mortarsFired is 0 when this runs, so with the defaults the interval is drawn between 6
        // and 22 seconds. InvokeRepeating keeps that single drawn interval for every later shell.
        InvokeRepeating("ShootMortar", startTimeDelay, Random.Range(minTimeToSpawn - (speedUpFactor * mortarsFired), maxTimeToSpawn - (speedUpFactor * mortarsFired)));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void ShootMortar()
    {
        Debug.Log($"MF: {mortarsFired}, {speedUpFactor * mortarsFired}");

        Instantiate(mortarShellPrefab, new Vector2(Random.Range(-xRange, xRange), Random.Range(-yRange, yRange)), Quaternion.identity);
        mortarsFired++;
    }
}
