/*
 * Runs a timed mortar blast. Enabling the object starts Detonate, which shows a landing shadow
 * that Update grows each frame. After timeUntilDetonation it turns the collider on, plays sound
 * and particles, hides the shadow, shakes the camera and destroys the shell once the sound clip
 * ends. Any Player entering the trigger is killed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MortarShell : MonoBehaviour
{
    [SerializeField] float timeUntilDetonation = 4;
    [SerializeField] GameObject landingShadow;
    [SerializeField] ParticleSystem explosionVFX;

    [SerializeField] float shadowExpansionRate = 0.2f;
    bool showShadow = false;

    Collider2D collider2D;
    AudioSource explosionSound;
    float expansionIncrement;
    CameraController cameraController;

    // Start is called before the first frame update
    void Start()
    {
        collider2D = GetComponent<Collider2D>();
        explosionSound = GetComponent<AudioSource>();
        cameraController = Camera.main.GetComponent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        if(showShadow)
        {
            // The scale grows linearly from zero; at rate 0.2 over the 4 s wait it reaches about
            // 0.8.
            expansionIncrement += shadowExpansionRate * Time.deltaTime;
            landingShadow.transform.localScale = new Vector2(expansionIncrement, expansionIncrement);
        }      
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, but the fields that Start assigns are only used after the
        // wait.
        StartCoroutine(Detonate());
    }

    IEnumerator Detonate()
    {
        landingShadow.gameObject.SetActive(true);
        showShadow = true;

        yield return new WaitForSeconds(timeUntilDetonation);

        collider2D.enabled = true;
        explosionSound.Play();
        explosionVFX.Play();
        showShadow = false;
        landingShadow.gameObject.SetActive(false);
        cameraController.Shake();
        Invoke("DestroyMortarShell", explosionSound.clip.length);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Detonated");
        if(other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Player>().KillPlayer();
        }
    }

    private void DestroyMortarShell()
    {
        Destroy(gameObject);
    }
}
