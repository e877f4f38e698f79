/*
 * Converts a RenderTexture into a Texture2D, wraps a texture in a Sprite, and writes textures to
 * PNG files. The RenderTexture save path first copies the GPU pixels into a temporary Texture2D,
 * encodes that copy, and then destroys it.
 */
namespace Valrarel.Utilities
{
    using System.IO;
    using UnityEngine;

    /// <summary>
    /// Texture conversion and saving helpers
    /// </summary>
    public static class TextureUtility
    {
        public static Texture2D CreateTexture2D(this RenderTexture render_texture, FilterMode filter_mode)
        {
            // ReadPixels reads from whatever RenderTexture is active, so this one must be made
            // active before the read.
            RenderTexture.active = render_texture;

            Texture2D tex_2D = new Texture2D(render_texture.width, render_texture.height);
            tex_2D.filterMode = filter_mode;
            tex_2D.ReadPixels(new Rect(0, 0, render_texture.width, render_texture.height), 0, 0);
            // The active target is reset to null after the read instead of being restored to its
            // previous value.
            RenderTexture.active = null; 
            // Apply uploads the pixels that ReadPixels wrote into the CPU copy to the GPU texture.
            tex_2D.Apply();

            return tex_2D;
        }

        public static Sprite CreateSprite(this Texture2D texture, Vector2 pivot, float pixels_per_unit)
        {
            // The sprite covers the whole texture, with its pivot given as a normalized position.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), pivot, pixels_per_unit);
        }
        

        public static void SaveToPNGFile(this Texture2D texture, string file_name)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (FileStream fs = new FileStream(file_name, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    writer.Write(texture.EncodeToPNG());
                }
            }
        }

        public static void SaveToPNGFile(this RenderTexture render_texture, FilterMode filter_mode, string file_name)
        {
            Texture2D tex2D = render_texture.CreateTexture2D(filter_mode);
            try
            {
                SaveToPNGFile(tex2D, file_name);
            }
            finally
            {
                // The temporary texture is destroyed in finally, so it is freed even if encoding
                // or writing throws.
                Object.DestroyImmediate(tex2D);
            }
        }
    }
}
