/*
 * This is a one-shot request to reprice an unlocker. NewPrice sets a price, and Maxed marks the
 * unlocker as taking no more. RewardedPrice (0) is the amount left to pay after a watched rewarded
 * ad.
 */
using Pelnelin.Ecs;

namespace TheGame.Unlock
{
    public struct SetUnlockPriceComp : IComponent
    {
        public UnlockerComp.Type unlockerType;
        public int newPrice;

        public bool maxed;

        public const int RewardedPrice = 0;

        public static SetUnlockPriceComp NewPrice(int newPrice)
        {
            return new SetUnlockPriceComp() { newPrice = newPrice };
        }

        public static SetUnlockPriceComp Maxed()
        {
            return new SetUnlockPriceComp() { maxed = true };
        }
    }
}
