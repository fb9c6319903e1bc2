// Простая замена UnityEngine.UI: только то, что вызывают скрипты игры и хост.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text;
    public Color32 color;
}

public class Image : MonoBehaviour
{
    public Sprite sprite;
    /// <summary>
    /// A separate object in this stub, unlike Unity, where it is the object's own transform.
    /// </summary>
    public RectTransform rectTransform = new();
}

public struct SpriteState { public Sprite pressedSprite; }

public class Button : MonoBehaviour
{
    public ButtonClickedEvent onClick = new();
    public SpriteState spriteState;

    public class ButtonClickedEvent
    {
        Action listeners;

        public void AddListener(Action call) => listeners += call;
        public void Invoke() { if (listeners != null) listeners(); }
    }
}
