// Stand-in for the Umeng game analytics SDK's GA (namespace Umeng): payments and bonuses print their event.
using System;

namespace Umeng
{
    public static class GA
    {
        public enum PaySource
        {
            GooglePay
        }

        public enum BonusSource
        {
            GameReward
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Console.WriteLine("[Umeng] Pay " + cash + " " + source + " " + coin);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Console.WriteLine("[Umeng] Bonus " + coin + " " + source);
        }
    }
}
