using UnityEngine;

public static class ShaderConstants
{
	public static readonly int TopColor_Color;

	public static readonly int SkyBoxBottomColor_Color;

	public static readonly int FogStartDistance_Float;

	public static readonly int FogEndDistance_Float;

	public static readonly int ShadowStrength_Float;

	public static readonly int Metallic_Float;

	public static readonly int Smoothness_Float;

	public static readonly int BottomColor_Color;

	public static readonly int Rotation_Float;

	public static readonly int Color_Color;

	public static readonly int MainTexture_Texture;

	public static readonly int UV_Offset_Vector;

	public static readonly int UV_Tiling_Vector;

	public static readonly int Metalic_Float;

	public static readonly int Color1_ReplacesWhite_Color;

	public static readonly int Color2_ReplacesBlack_Color;

	public static readonly int MainTex_Texture;

	public static readonly int Smoothness_Range;

	public static readonly int Metallic_Range;

	public static readonly int Brightness_Range;

	public static readonly int BrightnessFocus_Range;

	public static readonly int ShineOpacity_Range;

	public static readonly int Texture_Texture;

	public static readonly int Shine_Texture;

	public static readonly int SampleTexture2D_2dc7ee49829a4767aa13d7228913fdff_Texture_1_Texture;

	public static readonly int EdgeColor_Color;

	public static readonly int EdgeWidth_Float;

	public static readonly int Alpha_Range;

	public static readonly int MiddleAlpha_Range;

	public static readonly int Color2_Color;

	public static readonly int SampleTexture2D_8befcd46a79f4c7c821b50a9f0ae816e_Texture_1_Texture;

	public static readonly int LiquidPouring_Range;

	public static readonly int AlphaClipTreshold_Range;

	public static readonly int SampleTexture2D_573b613d67314280a3f6e4a38d0241b4_Texture_1_Texture;

	public static readonly int WobbleZ_Float;

	public static readonly int WobbleX_Float;
}
