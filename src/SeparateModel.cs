using UnityEngine;

/// <summary>
/// A separate (upper, lower, pants): putting it on takes the dress off (see DressModel).
/// </summary>
public class SeparateModel : UnitModel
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
