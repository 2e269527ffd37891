// Stand-in for Unity's textures, sprites and Resources: PNG files read from the Resources folders below Application.dataPath.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        internal byte[] bytes;

        /// <summary>
        /// The PNG bytes the texture was read from: no encoder is rebuilt.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            return bytes;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name, texture = texture, rect = rect };
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The file path.* under any Resources folder below Application.dataPath, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories)
                .Select(dir => Path.Combine(dir, Path.GetDirectoryName(path)))
                .Where(Directory.Exists)
                .SelectMany(dir => Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                .FirstOrDefault(f => !f.EndsWith(".meta"));
            if (file == null)
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(file);
            Texture2D texture = new Texture2D { name = Path.GetFileNameWithoutExtension(file), bytes = bytes };
            texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            return texture as T;
        }

        /// <summary>
        /// Every GameObject, active or not.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return GameObject.all.Where(type.IsInstanceOfType).ToArray<Object>();
        }
    }
}
