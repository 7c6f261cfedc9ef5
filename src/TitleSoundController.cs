using UnityEngine;

public class TitleSoundController : MonoBehaviour
{
    [SerializeField]
    private AudioSource introAudio;
    [SerializeField]
    private AudioSource groundHitAudio;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// The intro sound plays each time the title is enabled, not only once.
    /// </summary>
    private void OnEnable()
    {
        introAudio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
