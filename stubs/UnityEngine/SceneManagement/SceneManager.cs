// Stand-in for the Unity engine's UnityEngine.SceneManagement.SceneManager. Unity reads a scene
// file; here the host registers a builder that makes the scene's objects in code.
using System.Linq;

namespace UnityEngine.SceneManagement
{
public static class SceneManager
{
    /// <summary>
    /// Stand-in only: builds the scene of a build index.
    /// </summary>
    public static System.Action<int> sceneBuilder;

    private static Scene activeScene;

    public static Scene GetActiveScene()
    {
        return activeScene;
    }

    /// <summary>
    /// Destroys every object, then builds the scene again.
    /// </summary>
    public static void LoadScene(int buildIndex)
    {
        foreach (var gameObject in GameObject.all.Where(go => go.transform.parent == null).ToList())
        {
            Object.Destroy(gameObject);
        }
        activeScene.buildIndex = buildIndex;
        sceneBuilder(buildIndex);
    }
}
}
