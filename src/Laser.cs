using UnityEngine;

/// <summary>
/// Hitscan weapon that traces up to bounceCount reflecting segments; it previews the path each
/// frame and kills only when fired.
/// </summary>
public class Laser : Weapon
{
    [SerializeField] int bounceCount = 3;
    [SerializeField] float maxStepDistance = 200f;

    LineRenderer lineRenderer;
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // The preview pass stops at a player without harming them.
        GenerateLaser(projectileSpawnPoint.position, -projectileSpawnPoint.up, bounceCount, false);
    }

    public override void Shoot()
    {
        base.Shoot();
        Debug.Log("Shoot my laser please");
        GenerateLaser(projectileSpawnPoint.position, -projectileSpawnPoint.up, bounceCount, true);
    }

    void GenerateLaser(Vector2 position, Vector2 direction, float reflectionsRemaining, bool isShot)
    {
        // Counts down from bounceCount, so bounceCount is the total number of segments; a negative
        // start would never hit zero.
        if (reflectionsRemaining == 0)
        {
            return;
        }

        Debug.Log($"ReflectionsRemaining: {reflectionsRemaining}");

        Vector2 startP = position;
        RaycastHit2D hit = Physics2D.Raycast(position, direction, maxStepDistance);

        if (hit.collider != null) //hit something
        {
            if (hit.collider.gameObject.CompareTag("Player")) // A player is hit
            {
                // When fired, the beam kills the player and then keeps reflecting off them, so one
                // shot can hit several players.
                if(isShot)
                    hit.collider.gameObject.GetComponent<Player>().KillPlayer();
                else
                    return;
            }

            direction = Vector3.Reflect(direction, hit.normal);
            // The next segment starts just off the hit point, so it does not hit the same collider.
            position = hit.point + direction * 0.01f;
        }
        else
        {
            Debug.Log("Did not hit anything");

            // On a miss the next segment starts maxStepDistance away along the same direction.
            position += direction * maxStepDistance;
        }

        Debug.DrawLine(startP, position, Color.green);

        GenerateLaser(position, direction, reflectionsRemaining - 1, isShot);
    }

    private void OnDrawGizmos()
    {
        GenerateLaser(projectileSpawnPoint.position, -projectileSpawnPoint.up, bounceCount, false);
    }
}
