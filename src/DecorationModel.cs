/// <summary>
/// A decoration (40 to 44). It has no body slot and no template field: it is spawned with
/// DecorationController.SpawnDecoration, not loaded on a body.
/// </summary>
public class DecorationModel : UnitModel
{
}
