using UnityEngine;

public abstract class BaseModel
{
    public string Id;

    public string Name;

    /// <summary>
    /// Prop number.
    /// </summary>
    public int Index;//道具编号

    public string Category;//所属组名

    public string IconPath;//图标路径

    public string ResType;//素材类型

    public EUnlockType UnlockType;//解锁方式

    /// <summary>
    /// Unlock value, read by UnlockType.
    /// </summary>
    public int UnlockValue;//解锁数值
}
