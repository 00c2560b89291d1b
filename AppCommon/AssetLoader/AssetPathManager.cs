/*
 * Holds the asset descriptions handed over at start-up and turns each into a Resources path, so
 * code elsewhere asks for an asset by description rather than by path. Init must run before any
 * load. SetArtSprite or SetCreditSprite must run before a pagination screen reads
 * SelectedPaginationData, the one slot both pagination sets share. Each load reads the current
 * language and platform at call time, so a load after a language change comes from the new
 * language's folder.
 */
using Seldalia.AppCommon.RuntimeDevice;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserData;
using UnityEngine;

namespace Seldalia.AppCommon.AssetLoader
{
    /// <summary>アセットのパスを管理するクラス</summary>
    public class AssetPathManager : Singleton<AssetPathManager>
    {
        /// <summary>
        /// Kept private; only the two Set methods expose one of them, through
        /// SelectedPaginationData.
        /// </summary>
        private PaginationDataModel artPaginationData;
        private PaginationDataModel creditPaginationData;

        public AssetDataModel UIData { get; private set; }
        public AssetDataModel InputKeyData { get; private set; }
        public AssetDataModel DialogInfoData { get; private set; }

        /// <summary>次のページ表示で読み込むアセット</summary>
        public PaginationDataModel SelectedPaginationData { get; private set; }

        /// <summary>初期化（usingMipMapsPath: the mip-mapped assets' folder, already part of their paths）</summary>
        public void Init(string usingMipMapsPath, AssetDataModel ui, AssetDataModel inputKey,
            PaginationDataModel artPagination, PaginationDataModel creditPagination, AssetDataModel dialogInfo)
        {
            UIData = ui;
            InputKeyData = inputKey;
            artPaginationData = artPagination;
            creditPaginationData = creditPagination;
            DialogInfoData = dialogInfo;
        }

        public void SetArtSprite()
        {
            SelectedPaginationData = artPaginationData;
        }

        public void SetCreditSprite()
        {
            SelectedPaginationData = creditPaginationData;
        }

        /// <summary>
        /// CommonPath, then the selected language if localized, then PC or Mobile if the platform matters, then Name.
        /// </summary>
        private string GetPath(AssetDataModel data)
        {
            // Example: CommonPath "UI", Name "Atlas", localized with Japanese selected and
            // platform-dependent on PC gives "UI/Japanese/PC/Atlas".
            var path = data.CommonPath;
            if (data.IsLocalize)
            {
                path += "/" + Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage;
            }
            if (data.IsAffectedPlatform)
            {
                path += Singleton<RuntimeDeviceManager>.Instance.IsRuntimeOnPC() ? "/PC" : "/Mobile";
            }
            return path + "/" + data.Name;
        }

        public T LoadAsset<T>(AssetDataModel data) where T : Object
        {
            return Resources.Load<T>(GetPath(data));
        }
    }
}
