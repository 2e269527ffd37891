// Stand-in for Unity's UI graphics (UnityEngine.UI): colour, raycast flag, sprite and texture only; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// The size the image is drawn at, set by SetNativeSize.
        /// </summary>
        public Vector2 size;

        public void SetNativeSize()
        {
            size = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
    }
}
