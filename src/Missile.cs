/*
 * Steers a NavMeshAgent toward a target for followTarget seconds, then searches again within
 * searchRadius on targetLayers. Update seeks while target is set and followTimer is not negative,
 * and otherwise calls FindTarget, which resets the timer when it finds a Player. Touching a player
 * kills it, raises MissileDestroyed and destroys the missile.
 */
using UnityEngine;
using UnityEngine.AI;
using System;

public class Missile : MonoBehaviour
{
    [SerializeField] float searchRadius = 6;
    [SerializeField] float followTarget = 6;
    [SerializeField] LayerMask targetLayers;

    public Transform target { get; set; } // The target to navigate to. Missile will lose sight if not set here.

    NavMeshAgent agent;
    float followTimer;
    bool gameObjectIsActive = true;

    public event Action MissileDestroyed;

    bool drawDebugCircle;

    void Start()
    {
        // In 2D, the defaults are often to update rotation and not to update the upAxis.
        agent = GetComponent<NavMeshAgent>();

        agent.updateRotation = false;
        agent.updateUpAxis = false;

        followTimer = followTarget;
    }

    void Update()
    {
        // The timer stops decrementing once it is no longer positive, so it can end slightly below
        // zero and switch to searching; e.g. 0.005 minus a 0.016 s frame gives -0.011, after which
        // FindTarget runs every frame.
        if (target != null && followTimer >= 0)
        {
            Debug.Log("Seek and Destroy");
            agent.SetDestination(target.position); //seek&Destroy! 
        }
        else
        {
            Debug.Log("Looking for target");
            FindTarget();
        }


        if(followTimer > 0)
            followTimer -= Time.deltaTime;

    }

    private void FindTarget()
    {
        drawDebugCircle = true;
        // OverlapCircle returns a single collider; if it is not tagged Player, target and timer
        // stay unchanged.
        Collider2D targetCol = Physics2D.OverlapCircle(transform.position, searchRadius, targetLayers);
        if(targetCol != null && targetCol.gameObject.CompareTag("Player"))
        {
            followTimer = followTarget;
            target = targetCol.gameObject.transform;
            drawDebugCircle = false;
        }      
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Something hit");

        if (other.gameObject.CompareTag("Player") && gameObjectIsActive) // A player is hit
        {
            gameObjectIsActive = false;             //set game object inte deactive so NO MORE frickin procs happens
            Debug.Log("Player hit");
            other.gameObject.GetComponent<Player>().KillPlayer();
            DestroyMissile();
        }
    }


    private void DestroyMissile()
    {
        // Listeners run before the object is destroyed.
        MissileDestroyed?.Invoke();
        Destroy(gameObject);
    }

    private void OnDrawGizmos()
    {
        if (target != null)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawWireSphere(target.position, 0.5f);
        }

        if(drawDebugCircle)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, searchRadius);
        }
    }
}
