/*
 * Enumerates eight haptic feedback kinds, with None as the last member.
 */
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, None }
}
