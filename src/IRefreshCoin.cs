/// <summary>
/// Everything that shows the coin count; registered in EconomyManager.CoinServers.
/// </summary>
public interface IRefreshCoin
{
    void RefreshCoin();
}
