// Stand-in for the Unity engine's UnityEngine.UI.Text: holds what it shows; the host draws it.
namespace UnityEngine.UI
{
public class Text : MonoBehaviour
{
    public string text = string.Empty;
    public Color color;
}
}
