/// <summary>
/// Lower (21), a separate.
/// </summary>
public class LowerModel : SeparateModel
{
}
