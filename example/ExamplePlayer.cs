// Unity's part: plays the app from a scene as Unity's Play does, builds each scene in code as its
// scene file would hold it, and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.LanguageSetting;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.MouseUI;
using Seldalia.AppCommon.Pagination;
using Seldalia.AppCommon.PurchaseCheck;
using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.ScreenMode;
using Seldalia.AppCommon.UserInput;
using Seldalia.SPApp.ArtWork;
using Seldalia.SPApp.Credit;
using Seldalia.SPApp.Init;
using Seldalia.SPApp.Sample;
using Seldalia.SPApp.System;
using Seldalia.SPApp.Top;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own beyond the scene list; each command acts on the objects in the current
/// scenes.
/// </summary>
public static class ExamplePlayer
{
    /// <summary>
    /// Frames run after the start and after each accepted command, enough for work that waits a
    /// frame, such as SceneLoadManager's load, to finish before the next command.
    /// </summary>
    private const int FramesPerCommand = 10;

    /// <summary>
    /// A scene's position in this list is the build index Build receives, e.g. ArtWorkScene is 2
    /// and is built by case 2.
    /// </summary>
    private static readonly string[] BuildScenes = { "InitScene", "TopScene", "ArtWorkScene", "CreditScene", "SampleEmptyScene", "SampleSoundtrackScene", "SampleSoundtrackExportScene" };

    public static void Main(string[] args)
    {
        // With no argument, play starts from InitScene, the first entry.
        Play(args.Length > 0 ? args[0] : BuildScenes[0]);
        string line;
        // The loop stops at the end of input or once UnityPlayer reports that the app has quit.
        while (!UnityPlayer.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Plays from the named scene, as Unity's Play does.</summary>
    public static void Play(string sceneName)
    {
        // The scene list and the builder are set first, so they are in place when Play starts.
        UnityPlayer.BuildScenes = BuildScenes;
        UnityPlayer.BuildScene = Build;
        UnityPlayer.Play(Array.IndexOf(BuildScenes, sceneName), typeof(InitSceneController).Assembly);
        UnityPlayer.RunFrames(FramesPerCommand);
    }

    /// <summary>Runs one typed command, then a short run of frames.</summary>
    public static void Run(string line)
    {
        // Words are split on spaces with empty entries dropped, so extra spaces do no harm.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture makes "0.5" parse the same under any system locale.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        // The vector needs words 2 and 3: "press UIInput 1 0" gives (1, 0), and with fewer words
        // it stays (0, 0).
        var value = words.Length > 3 ? new Vector2(Number(2), Number(3)) : default;
        switch (words.FirstOrDefault())
        {
            // A failed when guard falls through to default, which prints help and returns without
            // running frames, e.g. "key Foo" when Foo is no KeyCode.
            case "key" when Enum.TryParse<KeyCode>(words.ElementAtOrDefault(1), out var key):
                UnityPlayer.KeyDown(key);
                break;
            case "press" when words.Length > 1:
                UnityPlayer.Press(words[1], value);
                break;
            case "release" when words.Length > 1:
                UnityPlayer.Press(words[1], value, false);
                break;
            // Find runs twice: first in the guard, where a missing object prints its message
            // before default prints help, and again to fetch the object.
            case "click" when Find(words) != null:
                // ?. leaves an object without a Button unclicked.
                Find(words).GetComponent<Button>()?.onClick.Invoke();
                break;
            case "hover" when Find(words) != null:
                // Each IPointerEnterHandler on the object gets its own new PointerEventData.
                Array.ForEach(Find(words).GetComponents<IPointerEnterHandler>(), handler => handler.OnPointerEnter(new PointerEventData()));
                break;
            case "wait" when words.Length > 1:
                // Seconds become whole frames, and the cast truncates: "wait 1" with 0.02 s frames
                // runs 50 frames.
                UnityPlayer.RunFrames((int)(Number(1) / Time.deltaTime));
                break;
            case "screen":
                PrintScreen();
                break;
            default:
                Console.WriteLine("commands: key, press, release, click, hover, wait, screen (see README)");
                return;
        }
        UnityPlayer.RunFrames(FramesPerCommand);
    }

    private static GameObject Find(string[] words)
    {
        // GameObject.Find returns active objects only, so hidden objects such as the inactive
        // mouse buttons or the closed dialog panel are reported as missing.
        var found = GameObject.Find(words.ElementAtOrDefault(1) ?? "");
        if (found == null)
        {
            Console.WriteLine($"no visible object: {words.ElementAtOrDefault(1)}");
        }
        return found;
    }

    private static void PrintScreen()
    {
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}, full screen: {Screen.fullScreen}");
        // FindObjectsOfType lists active objects only, and each one with an Image, Text or Button
        // gets one line.
        foreach (var gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            var image = gameObject.GetComponent<Image>();
            var text = gameObject.GetComponent<Text>()?.text;
            var sprite = image?.sprite;
            if (image != null || text != null || gameObject.GetComponent<Button>() != null)
            {
                // The sprite and colour parts appear only with an Image, and the text part only
                // with a Text.
                Console.WriteLine($"  {gameObject.name}{(sprite != null ? $" sprite: {sprite.name} {sprite.atlas}" : "")}{(image != null ? $" color: {image.color}" : "")}{(text != null ? $" text: {text}" : "")}");
            }
        }
    }

    /// <summary>Builds a scene of the build order, as its scene file holds it.</summary>
    private static void Build(int buildIndex)
    {
        // Every scene gets a main camera and a canvas, and the canvas goes into the controller's
        // sceneCanvas.
        Add<Camera>(Create("Main Camera"));
        var canvas = Add<Canvas>(Create("Canvas"));
        // Build indexes 5 and 6 match no case, so those scenes hold only the camera and the
        // canvas.
        switch (buildIndex)
        {
            // Only InitScene builds the managers; SingletonMonoBehaviour keeps them across later
            // loads.
            case 0:
                var init = Create("InitSceneController");
                Add<InitSceneController>(init, "sceneCanvas", canvas, "steamPurchaseConfirmation", Add<SteamPurchaseConfirmation>(init), "screenModeChanger", Add<ScreenModeChanger>(init));
                Add<SPAppAssetPathManager>(Create("SPAppAssetPathManager"), "targetUISpriteAtlas", Atlas("LocalizedUIAtlas"), "targetInputKeySpriteAtlas", Atlas("KeyGuideAtlas"),
                    "targetArtSpriteAtlas", Atlas("ArtAtlas"), "targetArtPageLayoutData", new PageLayoutData { name = "ArtPageLayout" }, "targetCreditSpriteAtlas", Atlas("CreditAtlas"),
                    "targetCreditPageLayoutData", new PageLayoutData { name = "CreditPageLayout" }, "targetDialogInfoScriptableObject", new DialogMasterData { name = "DialogMasterData" });
                Manager<SceneLoadManager>(Create("SceneLoadManager"));
                var dialog = Create("CommonDialogManager");
                var panel = Create("dialogPanel", dialog, false);
                // The dialog buttons carry empty Text components, so that Open can write their
                // labels through GetComponent<Text>.
                Manager<CommonDialogManager>(dialog, "dialogPanel", panel, "titleText", Add<Text>(Create("dialogTitle", panel)), "messageText", Add<Text>(Create("dialogMessage", panel)),
                    "buttons", new[] { Button("dialogButton0", panel, ""), Button("dialogButton1", panel, "") });
                var input = Create("UserInputManager");
                // The key guide starts inactive, so its first fade begins from alpha 0.
                Manager<UserInputManager>(input, "keyGuideImage", Add<Image>(Create("keyGuide", input, false)));
                var mouse = Create("MouseUIManager");
                // Mouse buttons get no label and stay hidden until a pagination screen shows them.
                Button MouseButton(string name) => Button(name, mouse, null, false);
                Manager<MouseUIManager>(mouse, "backToTopSceneButton", MouseButton("backToTopSceneButton"), "previousPageButton", MouseButton("previousPageButton"), "nextPageButton", MouseButton("nextPageButton"));
                break;
            case 1:
                var top = Create("TopSceneController");
                // The cells follow the order of the named fields below: art work, language
                // setting, credit, quit.
                var cells = new[] { "artWorkButton", "languageSettingButton", "creditButton", "quitButton" }.Select(Cell).ToArray();
                var language = Create("languageSetting");
                var languagePanel = Create("languagePanel", language, false);
                var screenMode = Create("screenModeChangeButton");
                var title = Create("titleImage");
                // The language buttons must stay in enum order, because LanguageSettingController
                // maps button 0 to Japanese and button 1 to English.
                Add<TopSceneController>(top, "sceneCanvas", canvas,
                    "topButtonListViewer", Add<TopButtonListViewer>(top, "artWorkButton", cells[0], "languageSettingButton", cells[1], "creditButton", cells[2], "quitButton", cells[3]),
                    "topButtonListInputViewer", Add<TopButtonListInputViewer>(top),
                    "languageSettingController", Add<LanguageSettingController>(language, "languagePanel", languagePanel,
                        "languageButtons", new[] { Button("japaneseButton", languagePanel, "日本語"), Button("englishButton", languagePanel, "English") }),
                    "screenModeChangeViewer", Add<ScreenModeChangeViewer>(screenMode, "screenModeChangeButton", Add<Button>(screenMode), "buttonImage", Add<Image>(screenMode),
                        "windowModeButtonSprite", new Sprite { name = "WindowModeButton" }, "fullScreenModeButtonSprite", new Sprite { name = "FullScreenModeButton" }),
                    "localizedUIImage", Add<LocalizedUIImage>(title, "image", Add<Image>(title), "spriteName", "Title"));
                break;
            case 2:
            // ArtWorkScene and CreditScene share the same two-image pagination setup and differ
            // only in their controller.
            case 3:
                var pagination = Create("pagination");
                var controller = Add<PaginationController>(pagination, "artImageInputViewer", Add<ArtImageInputViewer>(pagination), "backgroundImage", Add<Image>(Create("pageBackground", pagination)),
                    "pageImages", new[] { Add<Image>(Create("pageImage0", pagination)), Add<Image>(Create("pageImage1", pagination)) });
                if (buildIndex == 2)
                {
                    // Only the art work controller gets key guide fade times, 0.5 s in and 0.3 s
                    // out.
                    Add<ArtWorkSceneController>(Create("ArtWorkSceneController"), "sceneCanvas", canvas, "paginationController", controller, "guideFadeInTime", 0.5f, "guideFadeOutTime", 0.3f);
                }
                else
                {
                    Add<CreditSceneController>(Create("CreditSceneController"), "sceneCanvas", canvas, "paginationController", controller);
                }
                break;
            case 4:
                Add<SampleSceneChangeController>(Create("SampleSceneChangeController"));
                Add<SampleDialogViewer>(Create("SampleDialogViewer"), "sampleDialogType", CommonDialogType.QuitDialog);
                break;
        }
    }

    private static SpriteAtlas Atlas(string name) => new SpriteAtlas { name = name };

    private static GameObject Create(string name, GameObject parent = null, bool isActive = true)
    {
        var gameObject = new GameObject(name) { parent = parent };
        gameObject.SetActive(isActive);
        return gameObject;
    }

    /// <summary>Adds a component and sets its serialized fields from name and value pairs.</summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        var component = gameObject.AddComponent<T>();
        // fields holds name and value pairs, so its length must be even.
        for (var i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // The loop walks up the base types because GetField with NonPublic does not return a
            // base class's private fields; for example, sceneCanvas is found on ABaseScene, not on
            // InitSceneController. Each name must exist on T or on one of its base types.
            for (var type = typeof(T); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic);
            }
            field.SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static T Manager<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        // The private managerCanvas of ABaseManager is always appended, with a new Canvas on the
        // manager's own object.
        return Add<T>(gameObject, fields.Concat(new object[] { "managerCanvas", Add<Canvas>(gameObject) }).ToArray());
    }

    private static Button Button(string name, GameObject parent, string label = null, bool isActive = true)
    {
        var gameObject = Create(name, parent, isActive);
        // Without a label no Text is added, so GetComponent<Text> finds nothing on such a button.
        if (label != null)
        {
            Add<Text>(gameObject).text = label;
        }
        return Add<Button>(gameObject);
    }

    private static TopButtonListCellViewer Cell(string name)
    {
        var cell = Create(name);
        // Each cell holds its own Button plus a child cursor Image named after the cell, e.g.
        // "artWorkButtonCursor".
        return Add<TopButtonListCellViewer>(cell, "targetButton", Add<Button>(cell), "cursorImage", Add<Image>(Create(name + "Cursor", cell)));
    }
}
