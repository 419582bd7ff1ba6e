/*
 * A three-way flag: True 1, False -1, None 0, so default(DalTrilean) is None.
 */
using UnityEngine;

public enum DalTrilean
{
    True = 1,
    False = -1,
    None = 0
}
