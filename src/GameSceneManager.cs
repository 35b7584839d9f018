/*
 * Sends each scene switch through the scene named SceneLoading: LoadScene stores the target name
 * for LoadAfterScene to report, and each switch first appends the active scene to m_ListScene.
 * UnloadResources does the same switch after clearing cached audio, unloading unused assets and
 * forcing a garbage collection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    public static GameSceneManager Instance = null;
    string nextSceneName = string.Empty;

    public List<Scene> m_ListScene = new List<Scene>();

    void Awake ()
    {
        Instance = this;
    }

    void OnDestroy ()
    {
        Instance = null;
    }

    public void LoadScene( string SceneName )
    {
        nextSceneName = SceneName;
        NextScene();
    }
    
    void NextScene()
    {
        Scene crntScene = SceneManager.GetActiveScene();
        m_ListScene.Add(crntScene);
        SceneManager.LoadScene("SceneLoading");
    }

    public void EndScene()
    {
        UI.TerminateScene();
    }

    public string LoadAfterScene
    {
        get
        {
            return nextSceneName;
        }
    }
    #region Unload Resources
    public void UnloadResources()
    {
        StartCoroutine(UnloadUnusedAssets());
    }

    IEnumerator UnloadUnusedAssets()
    {
        SoundManager.Get().ClearCachedAudioClips();
        AsyncOperation op = Resources.UnloadUnusedAssets();
        // Waits a frame at a time until unloading completes, so the collection and scene switch
        // run only afterwards.
        while (!op.isDone)
        {
            yield return 0;
        }
        System.GC.Collect();
        NextScene();
    }
    #endregion
}
