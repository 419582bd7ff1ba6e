using Pelnelin.SelsaNex;
using Pelnelin.Ecs;

namespace TheGame.Unlock
{
    /// <summary>
    /// Inspector source for a starting unlock price and the unlocker's type (serializedData); the
    /// other fields are left at their defaults.
    /// </summary>
    public class SetUnlockPriceSerialized : SerializedComponent<SetUnlockPriceComp>
    {
        public int price;

        public override object GetComponentData(World world)
        {
            return new SetUnlockPriceComp() { newPrice = price, unlockerType = serializedData.unlockerType };
        }
    }
}
