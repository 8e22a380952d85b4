using System.Collections.Generic;

/// <summary>
/// The fifteen sign-in days, in order.
/// </summary>
public class SignItems
{
    public List<SignItem> SignItemList = new List<SignItem>();
}
