using UnityEngine;

/// <summary>
/// Dress (23): a dress and the separates (upper, lower, pants) exclude each other, so putting on
/// a dress takes the separates off.
/// </summary>
public class DressModel : UnitModel
{
    public override void Load(Transform body)
    {
        base.Load(body);
        BodyController.Instance.ResetSlot(BodyController.Instance.UpperTran);
        BodyController.Instance.ResetSlot(BodyController.Instance.LowerTran);
        BodyController.Instance.ResetSlot(BodyController.Instance.PantsTran);
    }

    public override void AddToTemplate(Template template)
    {
        base.AddToTemplate(template);
        template.Upper = null;
        template.Lower = null;
        template.Pants = null;
    }
}
