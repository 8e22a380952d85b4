/*
 * Asset holding four eye colors: two base colors and two subline colors.
 */
using UnityEngine;

#region Asset
[CreateAssetMenu()]
public class EyeColorLump : ScriptableObject
{
    public Color32 Base1;
    public Color32 Base2;
    public Color32 Subline1;
    public Color32 Subline2;
}
#endregion
