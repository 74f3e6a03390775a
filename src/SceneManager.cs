/*
 * One lazily created instance holds a single SceneState that any script can set or read, to tell a
 * first start, a retry and a next scene apart.
 */
using UnityEngine;

/// <summary>
/// 부활/게임시작/기타 등등 커스텀 상황을  
/// 각종 스크립트들에서 전부 쓸 수 있도록 만든 매니저
/// 전역으로 쓰인다
/// </summary>
public class SceneManager
{
    public enum SceneState
    {
        firstScene = 0,
        retryScene = 1,
        nextScene = 2   
    }

    /// <summary>
    /// Starts as firstScene (0) until one of the setters runs.
    /// </summary>
    private SceneState presntState;
    private static SceneManager _sceneManager;

    public static SceneManager SManager
    {
        get
        {
            // It is a plain class, not a component, so it lives apart from any Unity scene.
            if (_sceneManager == null)
            { _sceneManager = new SceneManager(); }
            return _sceneManager;
        }
    }

    public SceneState getSceneState()
    {
        return presntState;
    }

    public void setRetryState()
    {
        presntState = SceneState.retryScene;
    }

    public void setStartState()
    {
        presntState = SceneState.firstScene;
    }
    public void setNextState()
    {
        presntState = SceneState.nextScene;
    }
}
