/// <summary>
/// Pants (22), a separate.
/// </summary>
public class PantsModel : SeparateModel
{
}
