/*
 * Serializable ECS component holding an unlocker's settings, target entity and scene references;
 * Unity serialization skips its NonSerialized fields, such as type, price, priceSet and the
 * counters.
 */
using System;
using Pelnelin.Ecs;
using TMPro;
using UnityEngine;

namespace TheGame.Unlock{
[Serializable]
public struct UnlockerComp:IComponent{
    public enum Type{MoneyOnly,RewardedOnly,MoneyAndRewarded}

    public bool supportMultipleOperations;
    public Entity unlockableEntity;
    /// <summary>
    /// Because it is NonSerialized, type starts as MoneyOnly, the enum's zero value.
    /// </summary>
    [NonSerialized] public Type type;
    [NonSerialized] public int price;
    [NonSerialized] public bool priceSet;
    [NonSerialized] public int nRemaining;
    public TextMeshPro priceText;
    public GameObject withMoneySetup;
    public GameObject withRewardedSetup;
    public MoneyRewardedPanelMono moneyRewardedPanelMono;
    public string eventName;
    public int uniqueId; 
    public int tableId;
    [NonSerialized] public int occurenceCounter;
}
}
