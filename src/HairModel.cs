/// <summary>
/// Bangs (10), back hair (11) and other hair (12).
/// </summary>
public class HairModel : UnitModel
{
}
