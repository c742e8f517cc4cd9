// Stand-in for the Unity engine's UnityEngine.UI.Image: holds its sprites; nothing is drawn.
namespace UnityEngine.UI
{
public class Image : MonoBehaviour
{
    public Sprite sprite;
    public Sprite overrideSprite;
    public Color color;

    public RectTransform rectTransform
    {
        get { return (RectTransform)transform; }
    }
}
}
