using UnityEngine;

// Token: 0x02000007 RID: 7
public static class ShaderConstants
{
	// Token: 0x04000071 RID: 113
	public static readonly int TopColor_Color;

	// Token: 0x04000072 RID: 114
	public static readonly int SkyBoxBottomColor_Color;

	// Token: 0x04000073 RID: 115
	public static readonly int FogStartDistance_Float;

	// Token: 0x04000074 RID: 116
	public static readonly int FogEndDistance_Float;

	// Token: 0x04000075 RID: 117
	public static readonly int ShadowStrength_Float;

	// Token: 0x04000076 RID: 118
	public static readonly int Metallic_Float;

	// Token: 0x04000077 RID: 119
	public static readonly int Smoothness_Float;

	// Token: 0x04000078 RID: 120
	public static readonly int BottomColor_Color;

	// Token: 0x04000079 RID: 121
	public static readonly int Rotation_Float;

	// Token: 0x0400007A RID: 122
	public static readonly int Color_Color;

	// Token: 0x0400007B RID: 123
	public static readonly int MainTexture_Texture;

	// Token: 0x0400007C RID: 124
	public static readonly int UV_Offset_Vector;

	// Token: 0x0400007D RID: 125
	public static readonly int UV_Tiling_Vector;

	// Token: 0x0400007E RID: 126
	public static readonly int Metalic_Float;

	// Token: 0x0400007F RID: 127
	public static readonly int Color1_ReplacesWhite_Color;

	// Token: 0x04000080 RID: 128
	public static readonly int Color2_ReplacesBlack_Color;

	// Token: 0x04000081 RID: 129
	public static readonly int MainTex_Texture;

	// Token: 0x04000082 RID: 130
	public static readonly int Smoothness_Range;

	// Token: 0x04000083 RID: 131
	public static readonly int Metallic_Range;

	// Token: 0x04000084 RID: 132
	public static readonly int Brightness_Range;

	// Token: 0x04000085 RID: 133
	public static readonly int BrightnessFocus_Range;

	// Token: 0x04000086 RID: 134
	public static readonly int ShineOpacity_Range;

	// Token: 0x04000087 RID: 135
	public static readonly int Texture_Texture;

	// Token: 0x04000088 RID: 136
	public static readonly int Shine_Texture;

	// Token: 0x04000089 RID: 137
	public static readonly int SampleTexture2D_2dc7ee49829a4767aa13d7228913fdff_Texture_1_Texture;

	// Token: 0x0400008A RID: 138
	public static readonly int EdgeColor_Color;

	// Token: 0x0400008B RID: 139
	public static readonly int EdgeWidth_Float;

	// Token: 0x0400008C RID: 140
	public static readonly int Alpha_Range;

	// Token: 0x0400008D RID: 141
	public static readonly int MiddleAlpha_Range;

	// Token: 0x0400008E RID: 142
	public static readonly int Color2_Color;

	// Token: 0x0400008F RID: 143
	public static readonly int SampleTexture2D_8befcd46a79f4c7c821b50a9f0ae816e_Texture_1_Texture;

	// Token: 0x04000090 RID: 144
	public static readonly int LiquidPouring_Range;

	// Token: 0x04000091 RID: 145
	public static readonly int AlphaClipTreshold_Range;

	// Token: 0x04000092 RID: 146
	public static readonly int SampleTexture2D_573b613d67314280a3f6e4a38d0241b4_Texture_1_Texture;

	// Token: 0x04000093 RID: 147
	public static readonly int WobbleZ_Float;

	// Token: 0x04000094 RID: 148
	public static readonly int WobbleX_Float;
}
