/*
 * Moves a tank each physics step from its player's input axes. Horizontal input turns the
 * Rigidbody2D, and vertical input moves it along its negative up direction. A Wall hit reported by
 * the chassis sets a block that remembers the direction of travel. While blocked the tank does not
 * move, and only input in the opposite direction clears the block. DisablePlayerMovement turns the
 * component off, which stops FixedUpdate.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private GameObject chassie;
    [Header("Settings")]
    [SerializeField]
    private float rotationSpeed = 5f;
    [SerializeField]
    private float moveSpeed = 6f;
    [SerializeField]
    private GameObject cannon;
    private float verticalInput;
    private float horizontalInput;
    /// <summary>
    /// 1 when blocked while the vertical input was positive, -1 for any other blocked case, 0 when
    /// not blocked.
    /// </summary>
    private int blockForward;
    private bool isBlocked;
    private Rigidbody2D _rigidbody;

    private ChassieCollisionCheck chassieCollider;

    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        chassieCollider = chassie.GetComponent<ChassieCollisionCheck>();
        _rigidbody = transform.GetComponent<Rigidbody2D>();
        chassieCollider.CollisionEntered += HandleWallHit;
        player = transform.GetComponent<Player>();    
    }

    void FixedUpdate()
    {

        GetControllerInput();
        if (!isBlocked)
        {
            // Positive horizontal input lowers the angle. At rotationSpeed 5 with a 0.02 s step,
            // full input turns the tank 0.1 degree per step.
            _rigidbody.rotation -= horizontalInput * rotationSpeed * Time.fixedDeltaTime;
            chassie.transform.rotation = transform.rotation;

            // At moveSpeed 6 with a 0.02 s step, full input moves the tank 0.12 units per step
            // along -up.
            _rigidbody.MovePosition(
                _rigidbody.position + (-(Vector2)_rigidbody.transform.up * Time.fixedDeltaTime * verticalInput * moveSpeed));
        }
        else
        {
            // Input in the direction that caused the block is ignored. With blockForward 1, only
            // negative vertical input clears it, and movement resumes on the following step.
            if (isBlocked && blockForward == 1)
            {
                if (verticalInput < 0f)
                {
                    isBlocked = false;
                    blockForward = default;
                }
                else
                {
                    // The zeroed input lasts only until GetControllerInput reads the axis again on
                    // the next step.
                    verticalInput = 0f;
                }
            }
            else if (isBlocked && blockForward == -1)
            {
                if (verticalInput > 0)
                {
                    isBlocked = false;
                    blockForward = default;
                }
                else
                {
                    verticalInput = 0f;
                }
            }
        }
    }

    private void GetControllerInput()
    {
        if (player.PlayerID == Player.PlayerType.Player1)
        {
            verticalInput = Input.GetAxis("P1_vertical");
            horizontalInput = Input.GetAxis("P1_horizontal");
        }
        else
        {
            verticalInput = Input.GetAxis("P2_vertical");
            horizontalInput = Input.GetAxis("P2_horizontal");
        }
    }

    public void DisablePlayerMovement()
    {
        enabled = false;
    }
    public void EnablePlayerMovement()
    {
        enabled = true;
    }
    private void HandleWallHit()
    {
        Debug.Log("Wall hit");
        // Zero input counts as reverse, so a wall hit while the stick is centred sets blockForward
        // to -1.
        if (verticalInput > 0)
        {
            blockForward = 1;
        }
        else
        {
            blockForward = -1;
        }
        isBlocked = true;
    }
    private void OnDestroy()
    {
        chassieCollider.CollisionEntered -= HandleWallHit;
    }


}
