namespace Pelnelin.ZenreLin.Math;

public static class IdxMath
{
    /// <summary>
    /// Steps forward from one index to another, wrapping modulo arrayLength. With from 3, to 1
    /// and length 5: (1 + 5 - 3) % 5 = 3.
    /// </summary>
    public static int Distance(int from, int to, int arrayLength)
    {
        return ((to + arrayLength) - from) % arrayLength;
    }

    /// <summary>
    /// Loops in steps of arrayLength, so a large idx takes many steps. An empty array has no index
    /// to wrap to, and idx is given back as it is.
    /// </summary>
    public static int RepeatIdx(int idx, int arrayLength)
    {
        if (arrayLength <= 0)
            return idx;
        while (idx >= arrayLength)
            idx -= arrayLength;

        while (idx < 0)
            idx += arrayLength;

        return idx;
    }
}
