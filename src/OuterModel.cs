using UnityEngine;

/// <summary>
/// Outer (24): its art goes in the slot and its pose composition in the slot's Pose child.
/// </summary>
public class OuterModel : UnitModel
{
    public string PosePath;

    public override void Load(Transform body)
    {
        base.Load(body);
        BodyController.Instance.ChangeComposition(Resources.Load<Composition>(PosePath), FindSlot(body).Find("Pose"));
    }
}
