/*
 * Puts an eye prop on a body: finds the slot with FindSlot, loads each side's Composition from
 * Resources by its own path and hands it to BodyController under "LeftEye" or "RightEye", then
 * dyes each side from its own colour path.
 */
using UnityEngine;

/// <summary>
/// Eyes (02): each side has its own Composition and its own EyeColorLump colour.
/// </summary>
public class EyeModel : UnitModel
{
    public string LeftEyePath;
    public string RightEyePath;
    public string LeftColor;
    public string RightColor;
    public bool SingleColor;

    public override void Load(Transform body)
    {
        Transform slot = FindSlot(body);
        BodyController.Instance.ChangeEyeComposition(Resources.Load<Composition>(LeftEyePath), "LeftEye", slot);
        BodyController.Instance.ChangeEyeComposition(Resources.Load<Composition>(RightEyePath), "RightEye", slot);

        // A null colour path skips dyeing that side.
        if (LeftColor != null)
        {
            BodyController.Instance.DyeEye(Resources.Load<EyeColorLump>(LeftColor), "LeftEye", slot);
        }
        if (RightColor != null)
        {
            BodyController.Instance.DyeEye(Resources.Load<EyeColorLump>(RightColor), "RightEye", slot);
        }
    }
}
