// Stand-in for the Unity engine's UI, SceneManagement and EventSystems modules: widgets keep their
// values, a scene load is written to the log and kept for the host, which builds that scene.

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; public Color color = new Color(1, 1, 1, 1); }
    public class Slider : Behaviour { public float value; }
    public class Button : Behaviour { }
    public class GridLayoutGroup : Behaviour { public int constraintCount; public TextAnchor childAlignment; }
}

namespace UnityEngine.SceneManagement
{
    public class Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("scene: " + sceneName);
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 delta; }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
