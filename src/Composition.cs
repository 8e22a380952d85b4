/*
 * Asset holding an array of sprites, creatable from the Assets menu.
 */
using UnityEngine;

#region Asset
[CreateAssetMenu()]
public class Composition : ScriptableObject
{
    public Sprite[] Sprites;
}
#endregion
