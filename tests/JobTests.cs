using System;
using System.IO;
using System.Linq;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.RuntimeData;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserData;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job run through the example's player with typed commands, as a user runs it.
public class JobTests
{
    private readonly StringWriter log = new();

    private static string Scene => SceneManager.GetActiveScene().name;

    private static string Cursor => new[] { "artWorkButton", "languageSettingButton", "creditButton", "quitButton" }.Single(name => GameObject.Find(name + "Cursor") != null);

    // Only a test sets the Steam stand-in paid.
    private void Play(string scene, bool paid = true, string dataPath = null)
    {
        Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        SteamApps.IsSubscribed = paid;
        Singleton<RuntimeDataManager>.Instance.SelectedPageInArtWorkScene = 0;
        Console.SetOut(log);
        ExamplePlayer.Play(scene);
    }

    private static void Run(params string[] lines) => Array.ForEach(lines, ExamplePlayer.Run);

    private static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    private static Sprite Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite;

    [Fact]
    public void StartChecksPurchaseBeforeLoadingTop()
    {
        Play("InitScene", paid: false);
        Run("wait 1");
        Assert.Equal(("InitScene", true, "購入確認エラー"), (Scene, Screen.fullScreen, Text("dialogTitle")));
        Run("click dialogButton0");
        Assert.True(UnityPlayer.HasQuit);

        Play("InitScene");
        Assert.Equal("TopScene", Scene);
    }

    [Fact]
    public void StartInAnotherSceneGoesThroughInitScene()
    {
        Play("SampleEmptyScene");
        Assert.Contains("InitScene経由で読み込みます。：SampleEmptyScene", log.ToString());
        Assert.Equal("SampleEmptyScene", Scene);
    }

    [Fact]
    public void TopMenuWrapsFollowsHoverAndConfirms()
    {
        Play("InitScene");
        Run("press UIInput 0 1", "release UIInput");
        Assert.Equal("quitButton", Cursor);
        Run("press UIInput 0 -1", "release UIInput");
        Assert.Equal("artWorkButton", Cursor);
        Run("hover creditButton", "press UIClick");
        Assert.Equal("CreditScene", Scene);
        Run("press UICancel");
        Assert.Equal("TopScene", Scene);
        Assert.Null(GameObject.Find("nextPageButton"));
    }

    [Fact]
    public void HeldDirectionStopsAtTheEnds()
    {
        Play("InitScene");
        Run("press UIInput 0 -1", "wait 2", "release UIInput");
        Assert.Equal("quitButton", Cursor);
        Run("press UIInput 0 1", "wait 2", "release UIInput");
        Assert.Equal("artWorkButton", Cursor);
    }

    [Fact]
    public void QuitDialogQuitsOnlyByItsFirstButton()
    {
        Play("InitScene");
        Run("click quitButton");
        Assert.Equal("終了", Text("dialogTitle"));
        Run("click dialogButton1");
        Assert.Null(GameObject.Find("dialogPanel"));
        Assert.False(UnityPlayer.HasQuit);
        Run("click quitButton", "click dialogButton0");
        Assert.True(UnityPlayer.HasQuit);
    }

    [Fact]
    public void ScreenModeTogglesAndButtonSpriteFollows()
    {
        Play("InitScene");
        Run("press UIPreview");
        Assert.Equal((false, "WindowModeButton"), (Screen.fullScreen, Sprite("screenModeChangeButton").name));
        Run("click screenModeChangeButton");
        Assert.Equal((true, "FullScreenModeButton"), (Screen.fullScreen, Sprite("screenModeChangeButton").name));
    }

    [Fact]
    public void ChosenLanguageIsShownSavedAndPicksAssetFolders()
    {
        var dataPath = Directory.CreateTempSubdirectory().FullName;
        Play("InitScene", dataPath: dataPath);
        Run("click languageSettingButton", "click englishButton", "click quitButton");
        Assert.Null(GameObject.Find("languagePanel"));
        Assert.Equal(("LocalizedUI/English/LocalizedUIAtlas", "Quit"), (Sprite("titleImage").atlas, Text("dialogTitle")));

        Play("InitScene", dataPath: dataPath);
        Assert.Equal("LocalizedUI/English/LocalizedUIAtlas", Sprite("titleImage").atlas);
        Run("click artWorkButton");
        Assert.Equal("ArtWork/Atlas/English/ArtAtlas", Sprite("pageImage0").atlas);
        Run("press UICancel", "click dialogButton0", "click creditButton");
        Assert.Equal("UsingMipMaps/Credit/PC/CreditAtlas", Sprite("pageImage0").atlas);
    }

    [Fact]
    public void ArtWorkPagesWrapAndBackAsksThenKeepsPage()
    {
        Play("InitScene");
        Run("press UIClick");
        Assert.InRange(GameObject.Find("keyGuide").GetComponent<Image>().color.a, 0.1f, 0.9f);
        Run("wait 1");
        Assert.Equal(("Art1", "Artwork_Move", "RGBA(0.100, 0.100, 0.100, 1.000)"), (Sprite("pageImage0").name, Sprite("keyGuide").name, GameObject.Find("pageBackground").GetComponent<Image>().color.ToString()));
        Run("press UIInput -1 0", "release UIInput");
        Assert.Equal("Art3", Sprite("pageImage0").name);
        Run("click nextPageButton", "click nextPageButton", "press UICancel");
        Assert.Equal(("Art2", "トップに戻る"), (Sprite("pageImage0").name, Text("dialogTitle")));
        Run("click dialogButton1", "click backToTopSceneButton", "click dialogButton0");
        Assert.Equal("TopScene", Scene);
        Run("wait 1");
        Assert.Null(GameObject.Find("keyGuide"));
        Run("press UIClick");
        Assert.Equal("Art2", Sprite("pageImage0").name);
    }

    [Fact]
    public void CreditStartsAtFirstPageStopsAtEndsAndBacksAtOnce()
    {
        Play("InitScene");
        Run("press UIClick", "press UIInput 1 0", "release UIInput", "press UICancel", "click dialogButton0");
        Run("click creditButton", "click previousPageButton");
        Assert.Equal("Credit1", Sprite("pageImage0").name);
        Run("press UIInput 1 0", "wait 1", "release UIInput");
        Assert.Equal("Credit3", Sprite("pageImage0").name);
        Run("click backToTopSceneButton");
        Assert.Equal("TopScene", Scene);
    }

    [Fact]
    public void SampleDialogShowsEveryLanguageOneAfterAnother()
    {
        Play("SampleEmptyScene");
        Run("key Space", "click dialogButton1");
        Assert.Contains("ダイアログ表示：QuitDialog 言語：Japanese", log.ToString());
        Run("key A", "key A", "wait 1");
        Assert.Equal("終了", Text("dialogTitle"));
        Run("click dialogButton1", "wait 1");
        Assert.Equal("Quit", Text("dialogTitle"));
        Run("click dialogButton1", "wait 2");
        Assert.Null(GameObject.Find("dialogPanel"));
        Assert.Equal(4, log.ToString().Split("ダイアログ表示").Length);
        Assert.Equal(LocalizeLanguage.English, Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage);
    }

    [Fact]
    public void OneSceneSwitcherLoadsEachSample()
    {
        Play("SampleEmptyScene");
        Run("key Alpha2");
        Assert.Equal("SampleSoundtrackScene", Scene);
        Run("key Alpha3");
        Assert.Equal("SampleSoundtrackExportScene", Scene);
        Run("key Alpha1", "key Alpha2");
        Assert.Equal("SampleSoundtrackScene", Scene);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SampleSceneChangeController>());
    }
}
