/// <summary>
/// What happens to an object when it fades out.
/// </summary>
public enum EFadeType
{
    Disable,
    Destory
}
