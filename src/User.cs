using System.Collections.Generic;

/// <summary>
/// The player's saved state (coins, sign-in progress, owned props and lumps, bought products).
/// </summary>
public class User
{
    public int GachaCoin;
    public int SignDays;
    public int SignRound;
    public List<PropRecord> OwnedPropList = new List<PropRecord>();
    public List<PropRecord> OwnedLumpList = new List<PropRecord>();
    public List<string> TransactionHistory = new List<string>();
}
