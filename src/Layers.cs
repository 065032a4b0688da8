/*
 * Holds the project's layer names as string constants, so code that refers to a layer by name uses
 * one shared spelling. For a name-based lookup to find a layer, the value must match a layer name
 * set up in the Unity project.
 */
using UnityEngine;

/// <summary>
/// Layers 层名称
/// </summary>
public class Layers
{
    /// <summary>
    /// Because these are const, every value is compiled directly into the code that uses it.
    /// </summary>
    public const string Layer_Default = "Default";
    public const string Layer_TransparentFX = "TransparentFX";
    public const string Layer_Water = "Water";
    public const string Layer_Fish1 = "Fish1";
    public const string Layer_Fish2 = "Fish2";
    public const string Layer_Fish3 = "Fish3";
    public const string Layer_Gun = "Gun";
    public const string Layer_Shot = "Shot";
    public const string Layer_Net = "Net";
    public const string Layer_Prop = "Prop";
    public const string Layer_BackGround = "BackGround";
    public const string Layer_GameUI = "GameUI";
    public const string Layer_Effect = "Effect";
    public const string Layer_Support = "Support";
    public const string Layer_FishShot = "FishShot";
    public const string Layer_Fish4 = "Fish4";
    public const string Layer_Effect2 = "Effect2";
    public const string Layer_Wave = "Wave";
    public const string Layer_GaintFish = "GaintFish";
    public const string Layer_UI_Bg = "UI_Bg";
    public const string Layer_UI_Info = "UI_Info";
    public const string Layer_UI_Top = "UI_Top";
    public const string Layer_Loading = "Loading";
    public const string Layer_LBIsland = "LBIsland";
}
