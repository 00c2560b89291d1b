/*
 * Keeps one live component per type. Instance stays null until the first Awake, and Init runs only
 * on the instance that survives.
 */
using UnityEngine;

namespace Seldalia.AppCommon.System
{
    /// <summary>The first instance stays across scene loads; a later duplicate destroys itself.</summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static T instance;

        public static T Instance => instance;

        private void Awake()
        {
            if (instance != null && instance != this)
            {
                // The whole GameObject is destroyed, not only this component.
                Destroy(gameObject);
                return;
            }

            instance = (T)this;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        /// <summary>初期化（Awake時に一度だけ）</summary>
        protected virtual void Init()
        {
        }
    }
}
