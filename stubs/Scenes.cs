// Stand-in for Unity, scenes: the host registers them in build order; a load asked for in a frame happens at its end.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene { public string name; public int buildIndex; }

public static class SceneManager
{
    // Not Unity's: set by the host.
    public static List<(string name, System.Action build)> buildSettings = new();
    internal static int pending = -1;
    static Scene active;

    public static Scene GetActiveScene() => active;
    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    public static void LoadScene(string sceneName) => pending = buildSettings.FindIndex(s => s.name == sceneName);

    internal static void Load()
    {
        active = new Scene { name = buildSettings[pending].name, buildIndex = pending };
        pending = -1;
        Engine.objects.RemoveAll(o => !o.kept);
        buildSettings[active.buildIndex].build();
        Engine.Wake();
    }
}

public static class SceneUtility
{
    public static string GetScenePathByBuildIndex(int buildIndex) =>
        buildIndex < SceneManager.buildSettings.Count ? "Assets/" + SceneManager.buildSettings[buildIndex].name + ".unity" : "";
}
