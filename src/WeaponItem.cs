/*
 * Asset pairing the weapon prefab given on pickup with the sprite the item shows.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Weapon/WeaponItem")]
public class WeaponItem : ScriptableObject
{
    public GameObject weapon;
    public Sprite itemSprite;
    

    
}
