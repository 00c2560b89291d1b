/*
 * Holds the saved user settings in memory and in a JSON file under the persistent data path.
 * Setting the language rewrites the file at once, and LoadUserData replaces the copy in memory
 * with the file's contents.
 */
using System;
using System.IO;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.System;
using UnityEngine;

namespace Seldalia.AppCommon.UserData
{
    /// <summary>保存されるユーザーデータの管理クラス</summary>
    public class UserDataManager : Singleton<UserDataManager>
    {
        private UserData userData = new UserData();

        private static string FilePath => Path.Combine(Application.persistentDataPath, "UserData.json");

        /// <summary>選択中の言語（設定すると保存）</summary>
        public LocalizeLanguage SelectedLocalizeLanguage
        {
            get => userData.selectedLocalizeLanguage;
            set
            {
                userData.selectedLocalizeLanguage = value;
                // The whole object is written each time; JsonUtility stores enums as numbers, so
                // Japanese is saved as 1.
                File.WriteAllText(FilePath, JsonUtility.ToJson(userData));
            }
        }

        /// <summary>Reads the saved data, or starts in Japanese.</summary>
        public void LoadUserData()
        {
            userData = File.Exists(FilePath) ? JsonUtility.FromJson<UserData>(File.ReadAllText(FilePath)) : new UserData();
        }

        [Serializable]
        private class UserData
        {
            /// <summary>
            /// The field initializer is the default both before any load and when no file exists.
            /// </summary>
            public LocalizeLanguage selectedLocalizeLanguage = LocalizeLanguage.Japanese;
        }
    }
}
