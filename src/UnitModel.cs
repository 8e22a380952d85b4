using UnityEngine;

/// <summary>
/// A prop worn on a body. Its category code "XY" names its slot, body.GetChild(X).GetChild(Y), so
/// it can be put on any body, not only the current one.
/// </summary>
public class UnitModel : BaseModel
{
    public string ResPath;//素材路径

    /// <summary>
    /// Read by ColorType: a sprite path for "Sprite", a ColorLump asset path for "ColorLump".
    /// </summary>
    public string Color;

    public string ColorType;

    /// <summary>
    /// A copy of the same runtime type; all fields are values or strings, so it shares nothing.
    /// </summary>
    public BaseModel Clone()
    {
        return MemberwiseClone() as BaseModel;
    }

    /// <summary>
    /// Puts the art in the slot by ResType, then the colour, as ColorBox applies them.
    /// </summary>
    public virtual void Load(Transform body)
    {
        Transform slot = FindSlot(body);
        if (ResType == "Sprite")
        {
            BodyController.Instance.ChangeSprite(Resources.Load<Sprite>(ResPath), slot);
        }
        else if (ResType == "Composition")
        {
            BodyController.Instance.ChangeComposition(Resources.Load<Composition>(ResPath), slot);
        }

        if (ColorType == "Sprite")
        {
            BodyController.Instance.ResetColor(slot);
            BodyController.Instance.ChangeSprite(Resources.Load<Sprite>(Color), slot);
        }
        else if (ColorType == "ColorLump")
        {
            BodyController.Instance.Dye(Resources.Load<ColorLump>(Color), slot);
        }
    }

    /// <summary>
    /// Empties the slot on that body and takes the category out of that body's template.
    /// </summary>
    public virtual void Unload(Transform body)
    {
        BodyController.Instance.ResetSlot(FindSlot(body));
        SetToTemplate(body.GetComponent<BodyDecorator>().BodyTemplate, null);
    }

    /// <summary>
    /// The template keeps a clone, so later changes to this model do not reach it.
    /// </summary>
    public virtual void AddToTemplate(Template template)
    {
        SetToTemplate(template, Clone() as UnitModel);
    }

    protected Transform FindSlot(Transform body)
    {
        return body.GetChild(Category[0] - '0').GetChild(Category[1] - '0');
    }

    /// <summary>
    /// Puts unit (or null) in the template field of this model's category; decorations (40 to 44)
    /// have none.
    /// </summary>
    protected void SetToTemplate(Template template, UnitModel unit)
    {
        switch (Category)
        {
            case "00": template.Skin = unit as SkinModel; break;
            case "01": template.Brow = unit; break;
            case "02": template.Eye = unit as EyeModel; break;
            case "03": template.Mouth = unit; break;
            case "04": template.FDecoration = unit; break;
            case "05": template.Cheek = unit; break;
            case "06": template.Glasses = unit; break;

            case "10": template.Bangs = unit as HairModel; break;
            case "11": template.Back = unit as HairModel; break;
            case "12": template.Other = unit as HairModel; break;

            case "20": template.Upper = unit as UpperModel; break;
            case "21": template.Lower = unit as LowerModel; break;
            case "22": template.Pants = unit as PantsModel; break;
            case "23": template.Dress = unit as DressModel; break;
            case "24": template.Outer = unit as OuterModel; break;
            case "25": template.Socks = unit; break;
            case "26": template.Shoes = unit; break;

            case "30": template.Ear = unit; break;
            case "31": template.Head = unit; break;
            case "32": template.Neck = unit; break;
            case "33": template.Hand = unit; break;
            case "34": template.Monster = unit; break;
            case "35": template.Tail = unit; break;

            case "45": template.Background = unit as BackgroundModel; break;
        }
    }
}
