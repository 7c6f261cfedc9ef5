using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private float shakeVibrato = 10f;
    [SerializeField]
    private float shakeRandomness = .1f;
    [SerializeField]
    private float shakeTime = .01f;
    private Vector3 startPosition;
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Shake()
    {
        StartCoroutine(IEShake());
        
    }
    /// <summary>
    /// Each step waits shakeTime before moving, so ten steps at 0.01s take at least a tenth of a
    /// second. Positions are offsets from where the camera stood at Start, and it goes back there when
    /// the loop ends, so overlapping shakes leave it in place.
    /// </summary>
    IEnumerator IEShake()
    {
        //shake position. for x vibrate amount of times
        for (int i = 0; i < shakeVibrato; i++)
        {
            Vector3 shakePosition = startPosition + Random.onUnitSphere * shakeRandomness;
            yield return new WaitForSeconds(shakeTime);
            transform.position = shakePosition;
        }
        transform.position = startPosition;
    }
    private void OnExplosion()
    {
        Shake();
    }
    private void OnEnable()
    {
        // Any nuke blast or tank explosion shakes the camera. OnDisable removes the same handlers
        // so a disabled camera is not called.
        NukeMissile.BigBoom += OnExplosion;
        Player.PlayerExplosion += OnExplosion;
    }
    private void OnDisable()
    {
        NukeMissile.BigBoom -= OnExplosion;
        Player.PlayerExplosion -= OnExplosion;
    }
}
