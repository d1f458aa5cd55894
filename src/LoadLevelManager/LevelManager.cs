/*
 * Loads a scene by name through Unity's SceneManager, replacing the current scene.
 */
using UnityEngine.SceneManagement;

namespace LoadLevelManager;

public class LevelManager
{
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
