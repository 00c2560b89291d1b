/*
 * Shows one named sprite from the localized UI atlas, first on Start. Calling LocalizeImage again
 * picks up a newly selected language, because the atlas path is rebuilt on each call.
 */
using Seldalia.AppCommon.AssetLoader;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace Seldalia.AppCommon.Localize
{
    /// <summary>選択中の言語の画像を表示するUI</summary>
    public class LocalizedUIImage : MonoBehaviour
    {
        [SerializeField] private Image image = default;
        [SerializeField] private string spriteName = default;

        private void Start()
        {
            LocalizeImage();
        }

        /// <summary>Takes the sprite from the selected language's localized UI atlas.</summary>
        public void LocalizeImage()
        {
            var assetPathManager = AssetPathManager.Instance;
            image.sprite = assetPathManager.LoadAsset<SpriteAtlas>(assetPathManager.UIData).GetSprite(spriteName);
        }
    }
}
