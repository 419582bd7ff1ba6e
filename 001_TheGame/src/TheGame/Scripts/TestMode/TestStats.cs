using BelmeLia;

namespace TheGame.Scripts.TestMode
{
    public class TestStats
    {
        /// <summary>The stats of this run, which the level hands to its systems.</summary>
        public static readonly TestStats instance = new TestStats();

        public int helperIncome;
        public int playerIncome;
        public int nRewarded;
        public int nInter;

        /// <summary>What the player and the helpers earned.</summary>
        public int Harvest => playerIncome + helperIncome;

        public override string ToString()
        {
            return "PlayerEarn" + ":" + playerIncome + "  "
                   + "HelperEarn" + ":" + helperIncome + Levels.LineBreak
                   + "Inter" + ":" + nInter + "  " + "Rewarded" + ":" + nRewarded + Levels.LineBreak;
        }
    }
}
