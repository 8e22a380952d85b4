/*
 * Holds a static list of coin displays and refreshes each registered one on request; a display
 * must add itself to CoinServers to be updated.
 */
using System.Collections.Generic;

public class EconomyManager
{
    public static List<IRefreshCoin> CoinServers = new List<IRefreshCoin>();//金币显示对象都应该注册到该列表里来

    public static void RefreshAllCoin()
    {
        foreach (IRefreshCoin rc in CoinServers)
        {
            rc.RefreshCoin() ;
        }
    }
}
