// A plain stand-in for the engine's scene manager, event system and TextMesh Pro, not the engine:
// only the members that are called. Scenes are only said on the console and recorded.
namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; public int buildIndex; }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { name = "", buildIndex = sceneBuildIndex };
            Debug.Log($"SceneManager loads scene {sceneBuildIndex}");
        }
        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName, buildIndex = -1 };
            Debug.Log($"SceneManager loads scene {sceneName}");
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text; }
    public class TMP_Dropdown : UnityEngine.MonoBehaviour { public int value; }
}
