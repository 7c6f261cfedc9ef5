/*
 * A pickup that gives its WeaponItem's weapon prefab to a Player entering its trigger, then plays
 * its sound and destroys itself once the clip ends. ReadItemData must run after Awake has cached
 * the SpriteRenderer, and it supplies the weapon the trigger reads. An item nobody picks up
 * destroys itself after a random lifetime.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour
{
    [SerializeField]
    private float minLifeTime=12f;
    [SerializeField]
    private float maxLifeTime=32f;
    private WeaponItem weaponItem;
    private SpriteRenderer spriteRenderer;
    private float lifeTime;
    private AudioSource audioSource;
    private Collider2D collider;
    private void Awake()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The float Random.Range includes both ends, so by default the lifetime falls between 12
        // and 32 seconds.
        lifeTime = Random.Range(minLifeTime, maxLifeTime);
        StartCoroutine(DestroyItemAfterTime());
        collider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<Player>().SetCurrentWeapon(weaponItem.weapon);
            ItemCleanUp();
        }
    }
    public void ReadItemData(WeaponItem item)
    {
        weaponItem= item;
        spriteRenderer.sprite = weaponItem.itemSprite;
    }
    private IEnumerator DestroyItemAfterTime()
    {
        yield return new WaitForSeconds(lifeTime);
        DestroyItem();
    }
    private void DestroyItem()
    {
        Destroy(gameObject);
    }
    private void ItemCleanUp()
    {
        audioSource.Play();
        // Hiding the item and disabling its collider, instead of destroying it at once, lets the
        // pickup sound finish; Invoke removes the object after the clip's length.
        collider.enabled = false;
        spriteRenderer.enabled = false;
        Invoke("DestroyItem", audioSource.clip.length);
    }
}
