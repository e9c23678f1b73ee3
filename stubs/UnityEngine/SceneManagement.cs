// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement): a script imports the
// namespace and calls nothing in it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
