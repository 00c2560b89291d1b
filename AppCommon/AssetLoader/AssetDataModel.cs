namespace Seldalia.AppCommon.AssetLoader
{
    /// <summary>Where an asset lies: its folder, its name, and whether language and platform folders apply.</summary>
    public class AssetDataModel
    {
        public string CommonPath { get; set; }
        public string Name { get; set; }
        public bool IsLocalize { get; set; } = true;
        public bool IsAffectedPlatform { get; set; } = false;
    }

    /// <summary>ページ表示に使うアセット</summary>
    public class PaginationDataModel
    {
        public AssetDataModel SpriteAtlasData { get; set; }
        public AssetDataModel PageLayoutData { get; set; }
    }
}
