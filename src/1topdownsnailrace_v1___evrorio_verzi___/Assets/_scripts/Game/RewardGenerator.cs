/*
 * Places reward markers on a map: evenly spaced coin groups along the length of field 1, and stars
 * at given positions.
 */
using System.Collections.Generic;

namespace AssemblyCSharp.Game
{

    public class RewardGenerator
    {
        public void generateCoins(Map m, int numberOfCoins, int numberOfCoinGroups, float distanceBetweenCoins)
        {
            //rewardok generálása
            int CoinInACoinGroup = numberOfCoins / numberOfCoinGroups;
            float mapLength = m.GetField(1).Length;

            // Example: 10 coins in 3 groups on a field of length 100 give 3 coins per group (the
            // leftover coin is not placed) starting at 25, 50 and 75, spaced by
            // distanceBetweenCoins; zero groups throw DivideByZeroException.
            float coinWindow = mapLength / (numberOfCoinGroups + 1);

            float actualCoin = 0;

            for (int i = 1; i <= numberOfCoinGroups; i++)
            {
                actualCoin = i * coinWindow;
                for (int j = 0; j < CoinInACoinGroup; j++)
                {
                    m.Rewards.Add(new Reward(RewardsOnField.COIN, actualCoin + distanceBetweenCoins * j));
                }
            }
        }
        /// <summary>
        /// Csillagok generálása a megadott pozíciókra
        /// </summary>
        /// <param name="positionsOfStars">A csillagok pozíciói</param>
        public void generateStars(Map m, List<float> positionsOfStars)
        {
            foreach (float pos in positionsOfStars)
            {
                m.Rewards.Add(new Reward(RewardsOnField.STAR, pos));
            }
        }
    }
}
