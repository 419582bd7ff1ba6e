/*
 * Sizes and creates component and tag bit sets, both with one array length derived from the
 * registered component type count, and folds them into hashes.
 */
using System;

namespace Pelnelin.Ecs
{
    public static class BitSetFactory
    {
        private static int singleMaskLength;

        static BitSetFactory()
        {
            // Runs once on first use, so all component types must be registered by then; 10 types
            // over sizeof(uint), which is 4, gives Ceiling(2.5) = 3 ints.
            singleMaskLength = (int)Math.Ceiling(EcsModule.Instance.RegisteredComponentTypesCount / (float)sizeof(uint));
        }

        public static int ComponentNumberOfSets
        {
            get => singleMaskLength;
        }

        public static int TagNumberOfSets
        {
            get => singleMaskLength;
        }

        public static BitSet CreateComponentBitSet()
        {
            return new BitSet { sets = new int[singleMaskLength] };
        }

        public static BitSet CreateTagBitSet()
        {
            return new BitSet { sets = new int[singleMaskLength] };
        }

        public static int Hash(BitSet bitSet)
        {
            var hash = 0x7894563;
            for (uint i = 0; i < TagNumberOfSets; i++)
            {
                // Each int folds in as hash*599 + value, wrapping on overflow.
                hash = hash * 599 + bitSet.sets[i];
            }

            return hash;
        }

        public static int Hash(BitSet componentBitSet, BitSet tagBitSet)
        {
            var hash = 0x7894563;
            for (uint i = 0; i < ComponentNumberOfSets; i++)
            {
                hash = hash * 599 + componentBitSet.sets[i];
            }

            // Tag ints continue the component hash, so the order of the two arguments matters.
            for (uint i = 0; i < TagNumberOfSets; i++)
            {
                hash = hash * 599 + tagBitSet.sets[i];
            }

            return hash;
        }
    }
}
