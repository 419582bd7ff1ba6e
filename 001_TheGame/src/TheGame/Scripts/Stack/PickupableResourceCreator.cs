using Pelnelin.Ecs;

namespace EcsUnity
{
    /// <summary>
    /// What a carried item is as a resource: its index (999 marks the rate-us item) and the money
    /// each of its drops is worth when it is thrown away.
    /// </summary>
    [System.Serializable]
    public struct PickupableResourceCreator : IComponent
    {
        public int pickupableResourceIndex;
        public int[] dropQuantities;
    }
}
