/*
 * Loads the page layout and sprite atlas chosen in AssetPathManager, shows the page stored in
 * RuntimeDataManager, and moves between pages on pad or mouse input. SetArtSprite or
 * SetCreditSprite must have run before Init. The current page index lives in RuntimeDataManager
 * rather than in this controller, so it is shared with any other code that reads
 * CurrntSelectedPage.
 */
using System;
using System.Threading.Tasks;
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.MouseUI;
using Seldalia.AppCommon.RuntimeData;
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace Seldalia.AppCommon.Pagination
{
    /// <summary>ページ表示とページ送り</summary>
    public class PaginationController : MonoBehaviour
    {
        [SerializeField] private ArtImageInputViewer artImageInputViewer = default;
        [SerializeField] private Image[] pageImages = default;
        [SerializeField] private Image backgroundImage = default;

        private PageLayoutData pageLayoutData;
        private SpriteAtlas spriteAtlas;
        private bool isLoop;

        /// <summary>Loads the pagination data chosen last, shows the current page and takes pad and mouse input.</summary>
        public Task Init(Action backToTopSceneAction, bool isLoopPage)
        {
            var assetPathManager = AssetPathManager.Instance;
            pageLayoutData = assetPathManager.LoadAsset<PageLayoutData>(assetPathManager.SelectedPaginationData.PageLayoutData);
            spriteAtlas = assetPathManager.LoadAsset<SpriteAtlas>(assetPathManager.SelectedPaginationData.SpriteAtlasData);
            isLoop = isLoopPage;
            ShowPage();

            // The pad viewer takes its actions as next, previous, back, while the mouse call below
            // takes back, previous, next, so the order differs between the two calls.
            artImageInputViewer.Init(() => MovePage(1), () => MovePage(-1), backToTopSceneAction);
            artImageInputViewer.Active();

            var mouseUIManager = SingletonMonoBehaviour<MouseUIManager>.Instance;
            mouseUIManager.SetMouseUIActions(backToTopSceneAction, () => MovePage(-1), () => MovePage(1));
            mouseUIManager.SetActiveBackToTopSceneButton(true);
            mouseUIManager.SetActivePaginationMouseUI(true);
            return Task.CompletedTask;
        }

        public void InactiveArtImageInputViewer()
        {
            artImageInputViewer.Inactive();
        }

        /// <summary>背景をレイアウトデータの既定色にする</summary>
        public void UpdatePaginationBackgroundImageDefaultColor()
        {
            backgroundImage.color = pageLayoutData.defaultColor;
        }

        /// <summary>Wraps at both ends when looping, else stops at the first and last page.</summary>
        private void MovePage(int step)
        {
            var pageCount = pageLayoutData.pages.Length;
            var page = Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage + step;
            // Looping wraps around: with 3 pages, page 2 + 1 gives (3 + 3) % 3 = 0 and page 0 - 1
            // gives (-1 + 3) % 3 = 2. Otherwise the index is clamped to 0..2.
            Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage = isLoop ? (page + pageCount) % pageCount : Math.Clamp(page, 0, pageCount - 1);
            ShowPage();
        }

        private void ShowPage()
        {
            var sprites = pageLayoutData.pages[Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage].sprites;
            // Images beyond the page's sprite count are hidden and their sprites cleared, so a
            // page with one sprite shows only the first image. Sprite names beyond the number of
            // images are ignored.
            for (var i = 0; i < pageImages.Length; i++)
            {
                pageImages[i].gameObject.SetActive(i < sprites.Length);
                pageImages[i].sprite = i < sprites.Length ? spriteAtlas.GetSprite(sprites[i]) : null;
            }
        }
    }
}
