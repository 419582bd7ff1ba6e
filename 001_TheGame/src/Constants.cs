/*
 * Holds the names and integer identifiers that game code passes to Unity's Animator and
 * physics-layer APIs, plus a set of string paths. Most entries pair a const string name with a
 * static readonly int. Where the int has an initializer, it is computed from its paired string
 * once, when that class's static initializer runs. Later lookups therefore do no string hashing.
 * The three classes share no state and need no particular call order.
 */
using UnityEngine;

/// <summary>
/// Each *_StateName string must match a state name in an Animator controller exactly. A string that
/// differs in spelling or case gives a hash that matches no state.
/// </summary>
public static class AnimationConstants
{
    public static readonly int Speed_Float;

    public static readonly int Stop_Trigger;

    public static readonly int Customer_Wait_State;

    public const string Customer_Wait_StateName = "Customer_Wait";

    public static readonly int Customer_Eat_State;

    public const string Customer_Eat_StateName = "Customer_Eat";

    /// <summary>
    /// The initializer reads a const that is declared below it. This works because const values are
    /// compile-time literals, so the textual order of static initializers does not affect them. For
    /// example, Knife_Cut_State becomes Animator.StringToHash("Knife_Cut"), an int that Animator
    /// methods such as Play accept in place of the state name.
    /// </summary>
    public static readonly int Knife_Cut_State = Animator.StringToHash(Knife_Cut_StateName);

    public const string Knife_Cut_StateName = "Knife_Cut";

    public static readonly int NewState_State;

    /// <summary>
    /// The name includes the space, so the hash only matches a state named exactly "New State".
    /// </summary>
    public const string NewState_StateName = "New State";

    public static readonly int Knife_OneCut_State;

    public const string Knife_OneCut_StateName = "Knife_OneCut";

    public static readonly int Lemon_Anim_State;

    public const string Lemon_Anim_StateName = "Lemon_Anim";

    public static readonly int TinyChef_Idle_State;

    public const string TinyChef_Idle_StateName = "TinyChef_Idle";

    public static readonly int TinyChef_Pull_State;

    public const string TinyChef_Pull_StateName = "TinyChef_Pull";

    public static readonly int TinyChef_Run_State;

    public const string TinyChef_Run_StateName = "TinyChef_Run";

    public static readonly int TinyChef_Serve_State;

    public const string TinyChef_Serve_StateName = "TinyChef_Serve";

    public static readonly int TinyChef_Cut_State;

    public const string TinyChef_Cut_StateName = "TinyChef_Cut";

    public static readonly int Helper_Jump_State;

    public const string Helper_Jump_StateName = "Helper_Jump";

    public static readonly int Helper_Idle_State;

    public const string Helper_Idle_StateName = "Helper_Idle";

    public static readonly int CarryToStop_State;

    public const string CarryToStop_StateName = "CarryToStop";

    public static readonly int RunToStop_State;

    public const string RunToStop_StateName = "RunToStop";

    public static readonly int TinyChef_OneCut_State;

    public const string TinyChef_OneCut_StateName = "TinyChef_OneCut";

    public static readonly int TinyChef_LemonadeJump_State;

    public const string TinyChef_LemonadeJump_StateName = "TinyChef_LemonadeJump";

    public static readonly int Idle_Bounce_State;

    public const string Idle_Bounce_StateName = "Idle_Bounce";

    public static readonly int turntable_State;

    public const string turntable_StateName = "turntable";

    public static readonly int hammer_State;

    public const string hammer_StateName = "hammer";

    public static readonly int saw_State;

    public const string saw_StateName = "saw";

    public static readonly int saw_horizontal_State;

    public const string saw_horizontal_StateName = "saw_horizontal";

    public static readonly int CashRegisterClosing_State;

    public const string CashRegisterClosing_StateName = "CashRegisterClosing";

    public static readonly int CashRegisterOpening_State;

    public const string CashRegisterOpening_StateName = "CashRegisterOpening";

    public static readonly int indicator_bounce_State;

    public const string indicator_bounce_StateName = "indicator_bounce";

    public static readonly int pan_empty_idle_State;

    public const string pan_empty_idle_StateName = "pan_empty_idle";

    public static readonly int pan_empty_State;

    public const string pan_empty_StateName = "pan_empty";

    public static readonly int pan_filling_State;

    public const string pan_filling_StateName = "pan_filling";

    public static readonly int pan_boiling_State;

    public const string pan_boiling_StateName = "pan_boiling";

    /// <summary>
    /// Uses the same pattern as Knife_Cut_State: it is hashed once from the const "Open" declared
    /// on the next line.
    /// </summary>
    public static readonly int Open_State = Animator.StringToHash(Open_StateName);

    public const string Open_StateName = "Open";

    public static readonly int Close_State;

    public const string Close_StateName = "Close";

    public static readonly int Juicemaker_Idle_State;

    public const string Juicemaker_Idle_StateName = "Juicemaker_Idle";

    /// <summary>
    /// Hashed once from "Juicemaker_FillTheGlass". It is distinct from the hash of
    /// Juicemaker_FillTheGlass2_StateName because the strings differ.
    /// </summary>
    public static readonly int Juicemaker_FillTheGlass_State = Animator.StringToHash(Juicemaker_FillTheGlass_StateName);

    public const string Juicemaker_FillTheGlass_StateName = "Juicemaker_FillTheGlass";

    public static readonly int Juicemaker_FillTheGlass2_State;

    public const string Juicemaker_FillTheGlass2_StateName = "Juicemaker_FillTheGlass2";

    public static readonly int TrashCanClosing_State;

    public const string TrashCanClosing_StateName = "TrashCanClosing";

    public static readonly int TrashCanOpening_State;

    public const string TrashCanOpening_StateName = "TrashCanOpening";

    public static readonly int HalfLemon_Anim_State;

    public const string HalfLemon_Anim_StateName = "HalfLemon_Anim";
}

/// <summary>
/// The int fields are layer indices in the range 0 to 31, not bit masks. An API that expects a
/// LayerMask needs 1 &lt;&lt; index, so for a layer at index 8 that is 256.
/// </summary>
public static class PhysicsLayers
{
    public const string Default = "Default";

    public static readonly int DefaultLayer;

    public const string TransparentFX = "TransparentFX";

    public static readonly int TransparentFXLayer;

    /// <summary>
    /// Unity spells this built-in layer name with a space, and NameToLayer needs that exact
    /// spelling.
    /// </summary>
    public const string IgnoreRaycast = "Ignore Raycast";

    public static readonly int IgnoreRaycastLayer;

    public const string Player = "Player";

    public static readonly int PlayerLayer;

    public const string Water = "Water";

    public static readonly int WaterLayer;

    public const string UI = "UI";

    public static readonly int UILayer;

    public const string CharacterListener = "CharacterListener";

    /// <summary>
    /// LayerMask.NameToLayer returns -1 when the project's layer settings define no layer with this
    /// name. In that case the field holds -1 instead of a usable index, and shifting by it does not
    /// produce a valid mask.
    /// </summary>
    public static readonly int CharacterListenerLayer = LayerMask.NameToLayer(CharacterListener);

    public const string Ground = "Ground";

    public static readonly int GroundLayer;

    public const string Money = "Money";

    /// <summary>
    /// Resolved the same way as CharacterListenerLayer, and it holds -1 if no "Money" layer is
    /// defined.
    /// </summary>
    public static readonly int MoneyLayer = LayerMask.NameToLayer(Money);

    public const string MoneyCollider = "MoneyCollider";

    public static readonly int MoneyColliderLayer;

    public const string AI = "AI";

    public static readonly int AILayer;
}

/// <summary>
/// Unlike the other two classes, these fields are neither const nor readonly. Any code can assign
/// them at run time, and each one reads as null until something does.
/// </summary>
public static class ResourcesPath
{
    public static string LoadingPopup;

    public static string FakeBannerAdPopup;

    public static string FakeInterAdPopup;

    public static string FakeRewardAdPopup;

    public static string DefLevelList;

    public static string Translations;
}
