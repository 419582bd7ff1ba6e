/*
 * Lists three outcomes of a rewarded ad: failed, skipped or finished.
 */
using UnityEngine;

namespace RennoNia.Advertisements
{
    public enum RLRewardedAdResult
    {
        Failed, Skipped, Finished
    }
}
