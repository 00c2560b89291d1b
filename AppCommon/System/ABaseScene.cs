/*
 * Base for each scene's controller. SceneLoadManager calls PreImmediatelyUnloadScene before
 * leaving the scene and awaits PostImmediatelyLoadScene after arriving, and UserInputManager asks
 * it for the key guide's scene name.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Seldalia.AppCommon.System
{
    /// <summary>シーンコントローラの基底クラス</summary>
    public abstract class ABaseScene : MonoBehaviour
    {
        [SerializeField] private Canvas sceneCanvas = default;

        /// <summary>入力キーガイドで使用するシーン名</summary>
        public abstract string GetInputKeySceneName();

        /// <summary>Runs before this scene unloads.</summary>
        public virtual void PreImmediatelyUnloadScene()
        {
        }

        /// <summary>Runs once this scene has loaded.</summary>
        public virtual Task PostImmediatelyLoadScene()
        {
            // The default does nothing and completes at once, so awaiting it does not delay the
            // load.
            return Task.CompletedTask;
        }

        /// <summary>シーンのキャンバスにシーンのカメラを設定</summary>
        protected void UpdateSceneCanvas()
        {
            sceneCanvas.worldCamera = Camera.main;
        }
    }
}
