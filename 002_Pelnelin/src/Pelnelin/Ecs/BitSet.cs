/*
 * Fixed-size set of non-negative indices packed into 32-bit ints, where index k is stored in bit k
 * % 32 of sets[k / 32]. The caller must allocate sets before any call, and its length fixes the
 * capacity at sets.Length * 32 indices. Copying the struct copies only the array reference, so
 * both copies change together unless Clone is used. The comparisons walk this set's words, so the
 * other set needs at least as many.
 */
using System.Collections.Generic;

namespace Pelnelin.Ecs
{
    public struct BitSet
    {

        public const int SetBitLenght = 32;

        public int[] sets;

        /// <summary>
        /// Example: index 37 gives intIdx 1 and bitIdx 5, so it lives in bit 5 of sets[1].
        /// </summary>
        void GetIdx(int componentPoolIdx, out int intIdx, out int bitIdx)
        {
            intIdx = componentPoolIdx / SetBitLenght;
            bitIdx = componentPoolIdx % SetBitLenght;
        }

        public bool IsBitSet(int componentPoolIdx)
        {
            GetIdx(componentPoolIdx, out var intIdx, out var bitIdx);

            return (sets[intIdx] & (1 << bitIdx)) != 0;
        }

        public void SetBit(int componentPoolIdx)
        {
            GetIdx(componentPoolIdx, out var intIdx, out var bitIdx);
            sets[intIdx] = sets[intIdx] | (1 << bitIdx);
        }

        public void ClearBit(int componentPoolIdx)
        {
            GetIdx(componentPoolIdx, out var intIdx, out var bitIdx);
            // The inverted mask keeps every other bit of the word unchanged and clears only this
            // one.
            sets[intIdx] = sets[intIdx] & ~(1 << bitIdx);
        }

        public void ClearAll()
        {
            for (int i = 0; i < sets.Length; i++)
            {
                sets[i] = 0;
            }
        }

        /// <summary>
        /// Only this set's word count is compared, so extra words in a longer other set are
        /// ignored.
        /// </summary>
        public bool IsSame(ref BitSet other)
        {
            for (int i = 0; i < sets.Length; i++)
            {
                if (sets[i] != other.sets[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when every bit set here is also set in other, so an all-clear set is a subset of
        /// any set.
        /// </summary>
        public bool IsSubsetOf(ref BitSet other)
        {
            for (int i = 0; i < sets.Length; i++)
            {
                if ((sets[i] & other.sets[i]) != sets[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops at the first word that shares a bit, and returns false when no word overlaps.
        /// </summary>
        public bool AnyMatchingBits(ref BitSet other)
        {
            for (int i = 0; i < sets.Length; i++)
            {
                if ((sets[i] & other.sets[i]) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public BitSet Clone() => new BitSet
        {
            sets = (int[])sets.Clone()
        };


        /// <summary>
        /// Iterate set bits
        /// </summary>
        public IEnumerable<int> Iterate()
        {
            for (int i = 0; i < sets.Length; i++)
            {
                var set = sets[i];

                // Yields indices in ascending order, e.g. bits 0 and 5 of sets[1] give 32 and then
                // 37.
                for (int j = 0; j < SetBitLenght; j++)
                {
                    if ((set & (1 << j)) != 0)
                    {
                        yield return i * SetBitLenght + j;
                    }
                }
            }
        }

        /// <summary>
        /// Counts by testing each of the 32 bits of every word, so the cost grows with capacity
        /// rather than with the number of set bits.
        /// </summary>
        public int NumberOfSetBits()
        {
            int n = 0;
            for (int i = 0; i < sets.Length; i++)
            {
                var set = sets[i];

                for (int j = 0; j < SetBitLenght; j++)
                {
                    if ((set & (1 << j)) != 0)
                    {
                        n++;
                    }
                }
            }

            return n;
        }

        /// <summary>
        /// Needs at least one word, since sets[0] seeds the hash. Each further word multiplies by
        /// 397 and XORs, with overflow wrapping in the default unchecked context. Sets that IsSame
        /// reports equal and that have the same length get equal hashes.
        /// </summary>
        public static int Hash(BitSet bitSet)
        {
            var hash = bitSet.sets[0];

            for (int i = 1; i < bitSet.sets.Length; i++)
            {
                hash = (hash * 397) ^ bitSet.sets[i];
            }

            return hash;
        }
    }
}
