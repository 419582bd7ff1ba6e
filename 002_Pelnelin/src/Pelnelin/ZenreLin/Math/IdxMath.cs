namespace Pelnelin.ZenreLin.Math;

public static class IdxMath
{
    /// <summary>
    /// Wraps modulo arrayLength - 1, not modulo arrayLength. With from 3, to 1 and length 5: (1 + 4
    /// - 3) % 4 = 2.
    /// </summary>
    public static int Distance(int from, int to, int arrayLength)
    {
        arrayLength--; // idxs are 1 less than len
        return ((to + arrayLength) - from) % arrayLength;
    }

    /// <summary>
    /// Loops in steps of arrayLength, so a zero length never ends when idx is non-zero, and a large
    /// idx takes many steps.
    /// </summary>
    public static int RepeatIdx(int idx, int arrayLength)
    {
        while (idx >= arrayLength)
            idx -= arrayLength;

        while (idx < 0)
            idx += arrayLength;

        return idx;
    }
}
