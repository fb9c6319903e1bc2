/*
 * Builds the game's scene in code: the windows, three fruit sections with their name objects and
 * masks, the language button, a system object carrying the game's managers, and the animated cubes
 * and target. Add gives components their serialized fields by reflection. Every object joins the
 * host's static scene list when it is created. Run then advances that scene in fixed frames, and
 * Program and the tests drive and check it through the public fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Сцена игры, собранная так, как её загружает Unity.
/// </summary>
public class Scene
{
    /// <summary>
    /// This is a power of two (1/64 s), so the repeated subtraction in Run stays exact: Run(1)
    /// takes exactly 64 frames.
    /// </summary>
    public const float FRAME = 1f / 64;
    public GameObject mainMenu, rateWindow, langWindow, instruction, forfeit, system, cubeA, cubeB, target;
    public GameObject[] windows;
    public Button[] sections = new Button[3];
    public Text[] sectionName = new Text[3];
    public Image[] sectionMask = new Image[3], sectionImage = new Image[3];
    public GameObject[][] names = new GameObject[3][], lockedNames = new GameObject[3][];
    public Button langButton;
    public Image langImage, forfeitImage;
    public Text forfeitTitle, forfeitBody;

    public Scene()
    {
        // Sends OnDestroy to the old objects and clears the host's object list and quit flag;
        // without this, objects from an earlier Scene would keep updating alongside the new ones.
        Application.LoadEmptyScene();
        mainMenu = new GameObject("menu");
        MainMenu menu = mainMenu.AddComponent<MainMenu>();
        windows = new[] { mainMenu, rateWindow = Closed("rate"), langWindow = Closed("language"), instruction = Closed("instruction"), forfeit = Closed("forfeits") };
        ForfeitsScreen screen = Add<ForfeitsScreen>(forfeit, "title", forfeitTitle = Add<Text>(), "body", forfeitBody = Add<Text>(), "image", forfeitImage = Add<Image>());
        string[] fruitNames = { "Яблоко Apple Pomme Manzana Apfel", "Груша Pear Poire Pera Birne", "Вишня Cherry Cerise Cereza Kirsche" };
        for (int i = 0; i < 3; i++)
        {
            names[i] = new GameObject[5];
            lockedNames[i] = new GameObject[5];
            for (int l = 0; l < 5; l++)
            {
                names[i][l] = new GameObject("name");
                lockedNames[i][l] = Closed("locked name");
            }
            sectionName[i] = Add<Text>();
            sectionName[i].color = new Color32(255, 255, 255, 255);
            sectionImage[i] = Add<Image>();
            sectionImage[i].sprite = Resources.Load<Sprite>("fruit" + (i + 1));
            sections[i] = Add<Button>();
            // Each five-entry array lines up with the five words of the fruit name; in the tests,
            // English uses index 1 (mask 60) and German uses index 4 (mask 65).
            Add<FruitButton>(sections[i].gameObject, "level", i + 1, "sectionNames", names[i], "sectionNamesNonActive", lockedNames[i],
                "fruitNames", fruitNames[i].Split(' '), "maskHeights", new[] { 80, 60, 70, 75, 65 }, "maskHeightsNonActive", new[] { 120, 100, 110, 115, 105 },
                "forfeitsScreen", screen, "mainMenu", menu, "fruitName", sectionName[i], "sectionMask", sectionMask[i] = Add<Image>(),
                "fruitImage", sectionImage[i], "nonActiveSprite", Resources.Load<Sprite>("locked"), "nonActiveColor", new Color32(128, 128, 128, 255));
        }
        langButton = Add<Button>();
        langButton.onClick.AddListener(() => langWindow.SetActive(true));
        Add<LangBtn>(langButton.gameObject, "btn", langButton, "sprite", langImage = langButton.gameObject.AddComponent<Image>());

        system = new GameObject("system");
        system.AddComponent<LanguageManager>();
        Add<BackBtnManager>(system, "rateWindow", rateWindow, "langWindow", langWindow, "forfeit", forfeit, "mainMenu", mainMenu, "instruction", instruction);
        system.AddComponent<Purchaser>();
        Add<MailSender>(system, "host", "127.0.0.1");
        // Arguments are evaluated left to right, so cubeA is assigned before cubeA.transform is
        // read in the same call.
        Add<Basics>(cubeA = new GameObject("cubeA"), "cubeA", cubeA.transform, "cubeB", (cubeB = new GameObject("cubeB")).transform);
        Add<Sequences>(target = new GameObject("target"), "target", target.transform);
    }

    static GameObject Closed(string name)
    {
        GameObject window = new GameObject(name);
        window.SetActive(false);
        return window;
    }

    /// <summary>
    /// Добавить компонент (на новый объект, если не дан) и задать поля.
    /// </summary>
    static T Add<T>(GameObject gameObject = null, params object[] fields) where T : Component, new()
    {
        // AddComponent already runs Awake here, before the loop below sets the fields, so Awake
        // sees them unset.
        T component = (gameObject ?? new GameObject(typeof(T).Name)).AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    /// <summary>
    /// Кадры на столько секунд, хотя бы один.
    /// </summary>
    public void Run(float seconds)
    {
        // A do-while, so Run(0) still runs one frame; the loop stops once less than half a frame
        // remains, so Run(0.5) runs 32 frames.
        do
        {
            Application.RunFrame(FRAME);
            seconds -= FRAME;
        } while (seconds > FRAME / 2);
    }
}
