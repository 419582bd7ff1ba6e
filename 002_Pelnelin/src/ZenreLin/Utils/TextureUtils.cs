/*
 * Copies a RenderTexture's pixels into a new RGBA32 Texture2D without mipmaps; the second method
 * also uploads them to the GPU.
 */
using UnityEngine;

namespace ZenreLin.Utils
{
    public static class TextureUtils
    {
        public static Texture2D ReadTexture(RenderTexture renderTexture)
        {
            Texture2D texture2D = new Texture2D(renderTexture.width,
                                                renderTexture.height,
                                                TextureFormat.RGBA32, false);
            RenderTexture active = RenderTexture.active;
            // ReadPixels reads from RenderTexture.active, so the source is made active for the
            // read and the previous target is restored afterwards.
            RenderTexture.active = renderTexture;
            texture2D.ReadPixels(new Rect(0f,
                                          0f,
                                          texture2D.width,
                                          texture2D.height), 0, 0, false);
            RenderTexture.active = active;
            return texture2D;
        }

        public static Texture2D ReadTextureAndApply(RenderTexture renderTexture)
        {
            Texture2D texture2D = new Texture2D(renderTexture.width,
                                                renderTexture.height,
                                                TextureFormat.RGBA32, false);
            RenderTexture active = RenderTexture.active;
            RenderTexture.active = renderTexture;
            texture2D.ReadPixels(new Rect(0f,
                                          0f,
                                          texture2D.width,
                                          texture2D.height), 0, 0);
            // Apply uploads the pixels read, so the texture can be used for rendering.
            texture2D.Apply();
            RenderTexture.active = active;
            return texture2D;
        }
    }
}
