using UnityEngine;

namespace Seldalia.AppCommon.System
{
    /// <summary>Manager whose own UI canvas follows the current scene's camera.</summary>
    public abstract class ABaseManager<T> : SingletonMonoBehaviour<T> where T : ABaseManager<T>
    {
        [SerializeField] private Canvas managerCanvas = default;

        /// <summary>管理クラスのキャンバスに現在のカメラを設定</summary>
        public void UpdateManagerUICanvas()
        {
            managerCanvas.worldCamera = Camera.main;
        }
    }
}
