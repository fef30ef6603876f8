/*
 * Loads card art embedded in the mod's assembly as textures and sprites, and reports which act the
 * current save is in.
 */
using System.IO;
using System.Reflection;
using DiskCardGame;
using UnityEngine;

namespace NorveFen
{
    public static class Tools
    {
        public static Texture2D LoadTexture(string name)
        {
            // Example: the name Foo reads the resource NorveFen.Artwork.Foo.png. A missing
            // resource gives a null stream, and CopyTo then throws.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorveFen.Artwork." + name + ".png"))
            {
                MemoryStream imageData = new MemoryStream();
                stream.CopyTo(imageData);
                // LoadImage resizes the texture to the PNG's size, so the 2x2 is only a start;
                // point filtering keeps the pixel art sharp.
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(imageData.ToArray());
                texture.filterMode = FilterMode.Point;
                texture.name = name;
                return texture;
            }
        }

        public static Sprite ConvertToStarterDeckSprite(Texture2D texture)
        {
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// The checks run in order, so a save flagged for more than one part reports the first
        /// match; 1 is the fallback.
        /// </summary>
        public static int GetActAsInt()
        {
            if (SaveManager.SaveFile.IsPart2)
            {
                return 2;
            }
            if (SaveManager.SaveFile.IsPart3)
            {
                return 3;
            }
            if (SaveManager.SaveFile.IsGrimora)
            {
                return 4;
            }
            return 1;
        }
    }
}
