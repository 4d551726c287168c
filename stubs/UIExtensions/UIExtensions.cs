// Stand-in for the Unity UI Extensions package: HorizontalScrollSnap's starting page and
// TextPic's href-click event, the members the scripts use. No registry serves the package.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int StartingScreen;
    }

    public class TextPic : Text
    {
        public HrefClickEvent onHrefClick = new HrefClickEvent();

        public class HrefClickEvent : UnityEvent<string>
        {
        }
    }
}
