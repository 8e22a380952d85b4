using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records what was chosen on this body: its skin colour, its last coloured eye and the prop worn
/// in each category.
/// </summary>
public class Recorder : MonoBehaviour
{
    public ColorLump CurrentLump;
    // Never null, so ColorBox can compare its Id before any eye has been coloured.
    public EyeModel LastEye = new EyeModel();
    /// <summary>
    /// Category code to the Id of the prop worn from the third menu.
    /// </summary>
    public Dictionary<string, string> SelectedProps = new Dictionary<string, string>();
}
