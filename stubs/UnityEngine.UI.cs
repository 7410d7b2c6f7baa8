// Stand-in for Unity's UI and scene manager (namespaces UnityEngine.UI and
// UnityEngine.SceneManagement): widgets keep their state and draw nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; the host's builder makes the scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.LoadScene(sceneBuildIndex);
        }
    }
}
