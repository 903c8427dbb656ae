// Stand-in for Unity's UI (UnityEngine.UI): the parts of them the game's scripts use. Nothing is drawn; the host
// reads them to show the screen as text.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}
