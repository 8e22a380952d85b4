using LitJson;
using UnityEngine;

/// <summary>
/// A whole look: one model per category (null when nothing is worn there) and the background.
/// </summary>
public class Template
{
    // Faces
    public SkinModel Skin;
    public UnitModel Brow;
    public EyeModel Eye;
    public UnitModel Mouth;
    public UnitModel FDecoration;
    public UnitModel Cheek;
    public UnitModel Glasses;

    // Hair
    public HairModel Bangs;
    public HairModel Back;
    public HairModel Other;

    // Clothes
    public UpperModel Upper;
    public LowerModel Lower;
    public PantsModel Pants;
    public DressModel Dress;
    public OuterModel Outer;
    public UnitModel Socks;
    public UnitModel Shoes;

    // Ornament
    public UnitModel Ear;
    public UnitModel Head;
    public UnitModel Neck;
    public UnitModel Hand;
    public UnitModel Monster;
    public UnitModel Tail;

    public BackgroundModel Background;

    /// <summary>
    /// A deep copy, made the way the template is saved and read back.
    /// </summary>
    public Template Clone()
    {
        return JsonMapper.ToObject<Template>(JsonMapper.ToJson(this));
    }

    /// <summary>
    /// Empties every slot of the body, then loads each model worn. The background is loaded only
    /// when backgroundTran is given.
    /// </summary>
    public void Load(Transform body, Transform backgroundTran)
    {
        // Children 0 to 3 hold the slots (Faces, Hair, Clothes, Ornament); 4 is the SelectedBox.
        for (int i = 0; i < 4; i++)
        {
            foreach (Transform slot in body.GetChild(i))
            {
                BodyController.Instance.ResetSlot(slot);
            }
        }

        UnitModel[] units = { Skin, Brow, Eye, Mouth, FDecoration, Cheek, Glasses, Bangs, Back, Other,
            Upper, Lower, Pants, Dress, Outer, Socks, Shoes, Ear, Head, Neck, Hand, Monster, Tail };
        foreach (var unit in units)
        {
            if (unit != null)
            {
                unit.Load(body);
            }
        }

        if (backgroundTran != null && Background != null)
        {
            Background.Load(backgroundTran);
        }
    }
}
