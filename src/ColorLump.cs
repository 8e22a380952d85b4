/*
 * Asset holding an Id and three colors: basic, line and shade.
 */
using UnityEngine;

#region Asset
[CreateAssetMenu()]
public class ColorLump : ScriptableObject
{
    public string Id;

    public Color32 Basic;
    public Color32 Line;
    public Color32 Shade;
}
#endregion
