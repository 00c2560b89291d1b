/*
 * Decides between PC and mobile from Application.platform, which selects the platform folder for
 * assets.
 */
using System;
using Seldalia.AppCommon.System;
using UnityEngine;

namespace Seldalia.AppCommon.RuntimeDevice
{
    /// <summary>実行端末の判定</summary>
    public class RuntimeDeviceManager : Singleton<RuntimeDeviceManager>
    {
        /// <summary>
        /// Editor platforms count as PC, so play in the editor loads the PC assets; any platform
        /// not listed counts as mobile.
        /// </summary>
        private static readonly RuntimePlatform[] PCPlatforms =
        {
            RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor,
            RuntimePlatform.OSXPlayer, RuntimePlatform.OSXEditor,
            RuntimePlatform.LinuxPlayer, RuntimePlatform.LinuxEditor,
        };

        /// <summary>PC（Windows, macOS, Linux）で実行中か</summary>
        public bool IsRuntimeOnPC()
        {
            return Array.IndexOf(PCPlatforms, Application.platform) >= 0;
        }
    }
}
