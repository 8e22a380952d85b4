using UnityEngine;

/// <summary>
/// Pants (22), a separate: putting it on takes the dress off (see DressModel).
/// </summary>
public class PantsModel : UnitModel
{
    public override void Load(Transform body)
    {
        base.Load(body);
        BodyController.Instance.ResetSlot(BodyController.Instance.DressTran);
    }

    public override void AddToTemplate(Template template)
    {
        base.AddToTemplate(template);
        template.Dress = null;
    }
}
