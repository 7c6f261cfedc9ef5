/*
 * Asset holding the ground and wall sprite sets; MapManager picks ground sprites at random.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Map/MapSpriteCollection")]
public class MapSpriteCollection : ScriptableObject
{
    [Header("Ground Sprites")]
    public Sprite[] ground;
    [Header("Wall Sprites")]
    public Sprite[] wall; 
}
