using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Zenject;

// The stand-in engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene of the example, as the program does, with a fresh save folder; no frame of it has
/// run yet.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest(string scene)
    {
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "survival-tests")).FullName;
        File.Delete(Path.Combine(Application.persistentDataPath, "player.json"));
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Step();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static void Press(string button) => Find<Button>(button).onClick.Invoke();

    protected static T Resolve<T>() => Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();
}
