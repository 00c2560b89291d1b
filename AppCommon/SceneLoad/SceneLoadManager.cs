/*
 * Switches scenes and gives the outgoing and the incoming scene controller one hook each; each
 * controller is found by searching the scene for an ABaseScene.
 */
using System.Collections;
using Seldalia.AppCommon.Extension;
using Seldalia.AppCommon.System;
using UnityEngine.SceneManagement;

namespace Seldalia.AppCommon.SceneLoad
{
    /// <summary>シーン読み込みの管理クラス</summary>
    public class SceneLoadManager : ABaseManager<SceneLoadManager>
    {
        /// <summary>The current scene's unload step, the load by build index, then the new scene's load step.</summary>
        public async void LoadScene(int sceneBuildIndex)
        {
            var currentScene = FindObjectOfType<ABaseScene>();
            if (currentScene != null)
            {
                currentScene.PreImmediatelyUnloadScene();
            }

            SceneManager.LoadScene(sceneBuildIndex);
            // SceneManager.LoadScene finishes on the next frame, so this one-frame wait lets
            // FindObjectOfType find the new scene's controller rather than the old one.
            await WaitForSceneLoad();

            var nextScene = FindObjectOfType<ABaseScene>();
            if (nextScene != null)
            {
                await nextScene.PostImmediatelyLoadScene();
            }
        }

        private IEnumerator WaitForSceneLoad()
        {
            yield return null;
        }
    }
}
