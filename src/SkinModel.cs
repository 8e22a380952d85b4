/// <summary>
/// Skin (00); dyeing it also dyes the outer's pose (BodyController.Dye).
/// </summary>
public class SkinModel : UnitModel
{
}
