/// <summary>
/// Upper (20), a separate.
/// </summary>
public class UpperModel : SeparateModel
{
}
