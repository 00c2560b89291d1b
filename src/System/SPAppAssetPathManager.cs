/*
 * Builds this app's asset location table. Each asset group gets a folder constant paired with the
 * name of an asset assigned in the inspector: the common UI atlas, the input key guide atlas, the
 * art work atlas and layout, the credit atlas and layout, and the dialog master data. All of
 * these, together with the mip map root, are passed to AssetPathManager.Init. The serialized
 * assets are used here only for their names, so renaming one in the editor changes the name looked
 * up at runtime.
 */
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.U2D;

namespace Seldalia.SPApp.System
{
    /// <summary>
    /// SinglePageAppで使用するアセットのパスを保持するクラス
    /// </summary>
    public class SPAppAssetPathManager : SingletonMonoBehaviour<SPAppAssetPathManager>
    {
        /// <summary>
        /// ミップマップを使用するアセットのパス
        /// </summary>
        private const string UsingMipMapsPath = "UsingMipMaps";

        /// <summary>
        /// 共通UIのパス
        /// </summary>
        private const string CommonUIPath = "LocalizedUI";
        /// <summary>
        /// 共通UIのスプライトアトラス
        /// </summary>
        [SerializeField] private SpriteAtlas targetUISpriteAtlas = default;

        /// <summary>
        /// 共通入力ガイドのパス
        /// </summary>
        private const string CommonInputKeyPath = "KeyGuide";
        /// <summary>
        /// 入力ガイドのスプライトアトラス
        /// </summary>
        [SerializeField] private SpriteAtlas targetInputKeySpriteAtlas = default;

        /// <summary>
        /// 共通アート画像のパス
        /// </summary>
        [SerializeField] private SpriteAtlas targetArtSpriteAtlas = default;
        /// <summary>
        /// This path does not start with UsingMipMapsPath, unlike the credit atlas path.
        /// </summary>
        private const string commonArtSpritePath = "ArtWork/Atlas";

        /// <summary>
        /// アート画像のページレイアウトデータ
        /// </summary>
        [SerializeField] private ScriptableObject targetArtPageLayoutData = default;
        /// <summary>
        /// アート画像ページレイアウトデータのパス
        /// </summary>
        private const string CommonArtPageLayoutDataPath = "ArtWork/MasterData";

        /// <summary>
        /// 共通クレジット画像のパス
        /// </summary>
        [SerializeField] private SpriteAtlas targetCreditSpriteAtlas = default;
        /// <summary>
        /// This expands to "UsingMipMaps/Credit", which places the credit sprites under the mip map
        /// root that is also passed to AssetPathManager.Init.
        /// </summary>
        private const string commonCreditSpritePath = UsingMipMapsPath + "/Credit";

        /// <summary>
        /// クレジット画像ページレイアウトデータのパス
        /// </summary>
        private const string CommonCreditPageLayoutDataPath = "Credit/MasterData";
        /// <summary>
        /// Only this asset's name is used, as the lookup name for the credit page layout.
        /// </summary>
        [SerializeField] private ScriptableObject targetCreditPageLayoutData = default;


        /// <summary>
        /// ダイアログ情報のパス
        /// </summary>
        private const string CommonDialogInfoPath = "Dialog/MasterData";
        /// <summary>
        /// ダイアログ情報
        /// </summary>
        [SerializeField] private ScriptableObject targetDialogInfoScriptableObject = default;

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Init()
        {
            // Every serialized asset must be assigned, because its name is read here.
            var commonUIData = new AssetDataModel()
            {
                CommonPath = CommonUIPath,
                Name = targetUISpriteAtlas.name,
            };

            var commonInputKeyData = new AssetDataModel()
            {
                CommonPath = CommonInputKeyPath,
                Name = targetInputKeySpriteAtlas.name,
            };

            // The art work pagination pairs an atlas entry with a page layout entry. It leaves
            // IsLocalize and IsAffectedPlatform at the model's defaults.
            var artWorkPaginationData = new PaginationDataModel()
            {
                SpriteAtlasData = new AssetDataModel()
                {
                    CommonPath = commonArtSpritePath,
                    Name = targetArtSpriteAtlas.name,
                },

                PageLayoutData = new AssetDataModel()
                {
                    CommonPath = CommonArtPageLayoutDataPath,
                    Name = targetArtPageLayoutData.name,
                },
            };

            // Both credit entries set IsLocalize to false and IsAffectedPlatform to true. These
            // are the only entries here that set those flags.
            var creditPaginationData = new PaginationDataModel()
            {
                SpriteAtlasData = new AssetDataModel()
                {
                    CommonPath = commonCreditSpritePath,
                    Name = targetCreditSpriteAtlas.name,
                    IsLocalize = false,
                    IsAffectedPlatform = true,
                },

                PageLayoutData = new AssetDataModel()
                {
                    CommonPath = CommonCreditPageLayoutDataPath,
                    Name = targetCreditPageLayoutData.name,
                    IsLocalize = false,
                    IsAffectedPlatform = true,
                },
            };

            var dialogInfoData = new AssetDataModel()
            {
                CommonPath = CommonDialogInfoPath,
                Name = targetDialogInfoScriptableObject.name,
            };

            // The arguments are positional: the mip map root, then UI, input key, art work, credit
            // and dialog. Swapping the two pagination models would still compile, but each scene
            // would get the other's assets.
            AssetPathManager.Instance.Init(UsingMipMapsPath, commonUIData, commonInputKeyData, artWorkPaginationData , creditPaginationData ,dialogInfoData);
        }
    }
}
