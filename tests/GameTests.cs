/*
 * Drives the example Scene through its public fields and checks the game's behaviour. It covers
 * the Escape chain, language choice and storage, section locking and purchase, the forfeits
 * screen, the tweened objects, mail sending and the console program. The constructor resets the
 * static state shared between tests and builds a fresh scene that has run one frame. The assembly
 * attribute turns off parallel runs because that state, the PlayerPrefs file and the Console
 * streams belong to the whole process.
 */
using System.Diagnostics;
using System.Xml;
using UnityEngine;
using Xunit;
using Langs = LanguageManager.Langs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Тесты через сцену примера, с пустыми PlayerPrefs.
/// </summary>
public class GameTests
{
    Scene scene;

    public GameTests()
    {
        // The PlayerPrefs file outlives each test, and a new Scene keeps a stored language (see
        // StoredLanguageWinsAndSettingItRaisesChangeLang), so the file is removed first.
        PlayerPrefs.DeleteAll();
        LanguageManager.changeLang = null;
        Purchaser.BuyFullVersion = null;
        UserData.isFullVersion = false;
        AppStore.answerPaid = false;
        // "C.UTF-8" has no '_' and matches no listed code, so the stub reports
        // SystemLanguage.Unknown; LanguageButtonSpritesFollowTheLanguage then expects English.
        Environment.SetEnvironmentVariable("LANG", "C.UTF-8");
        scene = new Scene();
        scene.Run(0);
    }

    static string Output(Action action)
    {
        TextWriter standard = Console.Out;
        StringWriter output = new();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(standard); }
        return output.ToString();
    }

    void Escape(GameObject closed, GameObject open)
    {
        // Released keys are cleared at the end of each frame, so this is one press that exactly
        // one frame sees.
        Input.Release(KeyCode.Escape);
        scene.Run(0);
        Assert.False(closed.activeSelf);
        Assert.True(open.activeSelf);
    }

    [Fact]
    public void EscapeClosesOneWindowAtATimeThenQuits()
    {
        // With every window but the menu open, each Escape closes one, in the order rate,
        // language, forfeits (which reopens the menu), then instruction; with the menu alone,
        // Escape requests quit.
        foreach (GameObject window in scene.windows) window.SetActive(window != scene.mainMenu);
        Escape(scene.rateWindow, scene.langWindow);
        Escape(scene.langWindow, scene.forfeit);
        Escape(scene.forfeit, scene.mainMenu);
        scene.mainMenu.SetActive(false);
        Escape(scene.instruction, scene.mainMenu);
        Assert.False(Application.quitRequested);
        Escape(scene.instruction, scene.mainMenu);
        Assert.True(Application.quitRequested);
    }

    [Theory]
    [InlineData("de_DE.UTF-8", Langs.DE)]
    [InlineData("uk_UA.UTF-8", Langs.RU)]
    [InlineData("ja_JP.UTF-8", Langs.EN)]
    public void FirstLaunchTakesTheSystemLanguage(string system, Langs expected)
    {
        // Cleared again so that the language comes from LANG alone, as on a first launch: de gives
        // DE, uk gives RU, and the unlisted ja gives EN.
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("LANG", system);
        new Scene();
        Assert.Equal(expected, LanguageManager.Lang);
    }

    [Fact]
    public void StoredLanguageWinsAndSettingItRaisesChangeLang()
    {
        int raised = 0;
        LanguageManager.changeLang += () => raised++;
        LanguageManager.Lang = Langs.FR;
        Assert.Equal(1, raised);
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        new Scene();
        Assert.Equal(Langs.FR, LanguageManager.Lang);
    }

    [Fact]
    public void LanguageButtonSpritesFollowTheLanguage()
    {
        Assert.Equal(("EN_btn", "EN_btn_pressed"), (scene.langImage.sprite.name, scene.langButton.spriteState.pressedSprite.name));
        LanguageManager.Lang = Langs.FR;
        Assert.Equal(("FR_btn", "FR_btn_pressed"), (scene.langImage.sprite.name, scene.langButton.spriteState.pressedSprite.name));
    }

    void AssertSection(int i, string sprite, byte shade, GameObject shownName, int maskHeight)
    {
        Assert.Equal(sprite, scene.sectionImage[i].sprite.name);
        Assert.Equal(new Color32(shade, shade, shade, 255), scene.sectionName[i].color);
        // Exactly one of the section's ten name objects is active, and it must be shownName.
        Assert.Equal(new[] { shownName }, scene.names[i].Concat(scene.lockedNames[i]).Where(n => n.activeSelf));
        Assert.Equal(maskHeight, scene.sectionMask[i].rectTransform.sizeDelta.y);
    }

    [Fact]
    public void LockedSectionsOpenOnlyAfterAPaidPurchase()
    {
        // With English and no purchase, only section 0 is open, using index 1 of the names and of
        // the mask heights (60); the locked sections use the non-active heights (100).
        AssertSection(0, "fruit1", 255, scene.names[0][1], 60);
        AssertSection(1, "locked", 128, scene.lockedNames[1][1], 100);
        LanguageManager.Lang = Langs.DE;
        Assert.Equal("Birne", scene.sectionName[1].text);
        AssertSection(2, "locked", 128, scene.lockedNames[2][4], 105);
        // The store answers unpaid, so the click leaves the section locked and the menu open.
        scene.sections[1].onClick.Invoke();
        AssertSection(1, "locked", 128, scene.lockedNames[1][4], 105);
        Assert.True(scene.mainMenu.activeSelf);
        AppStore.answerPaid = true;
        // Now paid: one purchase unlocks sections 1 and 2 together, at German index 4 (mask 65).
        scene.sections[1].onClick.Invoke();
        Assert.True(UserData.isFullVersion);
        AssertSection(1, "fruit2", 255, scene.names[1][4], 65);
        AssertSection(2, "fruit3", 255, scene.names[2][4], 65);
        Assert.True(scene.mainMenu.activeSelf);
        // Clicking an unlocked section closes the menu and opens the forfeits of level 3 in
        // German.
        scene.sections[2].onClick.Invoke();
        Assert.False(scene.mainMenu.activeSelf);
        Assert.True(scene.forfeit.activeSelf);
        Assert.Contains(scene.forfeitTitle.text, new[] { "Lob", "Witz" });
    }

    [Fact]
    public void ForfeitsScreenShowsTheSectionInTheLanguageAndMovesOnAfterTheTime()
    {
        ForfeitsScreen screen = scene.forfeit.GetComponent<ForfeitsScreen>();
        LanguageManager.Lang = Langs.FR;
        screen.Show(2);
        Assert.Contains((scene.forfeitTitle.text, scene.forfeitBody.text, scene.forfeitImage.sprite.name),
            new[] { ("Poème", "Récite un poème.", "poem"), ("Mime", "Mime un animal.", "mime") });
        // фанты первой секции - по 30 секунд
        screen.Show(1);
        string first = scene.forfeitTitle.text;
        // 29 seconds of 1/64 frames sum exactly, so the 30-second limit is not yet reached; one
        // more second reaches it, and a different forfeit is shown.
        scene.Run(29);
        Assert.Equal(first, scene.forfeitTitle.text);
        scene.Run(1);
        Assert.NotEqual(first, scene.forfeitTitle.text);
    }

    static ForfeitData Forfeit(string ru, string en)
    {
        XmlDocument xml = new();
        xml.LoadXml("<forfeit><RU><image/>" + ru + "</RU><EN>" + en + "</EN></forfeit>");
        return new ForfeitData(xml.DocumentElement["RU"], xml.DocumentElement["EN"]);
    }

    [Fact]
    public void ForfeitDataReadsTimeOnlyWhenGiven()
    {
        // These asserts fix the rules: no time element gives -1, a non-numeric time throws
        // FormatException, and a missing title throws NullReferenceException.
        Assert.Equal(-1, Forfeit("", "<title/><body/>").time);
        Assert.Throws<FormatException>(() => Forfeit("<time>soon</time>", "<title/><body/>"));
        Assert.Throws<NullReferenceException>(() => Forfeit("", "<body/>"));
    }

    [Fact]
    public void BasicsMovesBothCubesThereAndBack()
    {
        // A fresh scene that has run no frame yet, so the times below count from zero rather than
        // from the constructor's frame.
        scene = new Scene();
        scene.Run(0.5f);
        Assert.Equal("(-1.00, 1.00, 0.00)", scene.cubeA.transform.position.ToString());
        Assert.Equal("(-1.00, 1.00, 0.00)", scene.cubeB.transform.position.ToString());
        scene.Run(0.5f);
        Assert.Equal("(-2.00, 2.00, 0.00)", scene.cubeB.transform.position.ToString());
        scene.Run(1);
        Assert.Equal("(0.00, 0.00, 0.00)", scene.cubeA.transform.position.ToString());
    }

    [Fact]
    public void SequenceRisesTurnsSquashesAndYoyosBack()
    {
        scene = new Scene();
        Transform target = scene.target.transform;
        scene.Run(1);
        Assert.Equal("(2.00, 2.00, 0.00) (0.00, 135.00, 0.00)", target.position + " " + target.eulerAngles);
        scene.Run(1);
        Assert.Equal("(1.00, 0.20, 1.00)", target.localScale.ToString());
        scene.Run(6);
        Assert.Equal("(0.00, 0.00, 0.00) (1.00, 1.00, 1.00)", target.position + " " + target.localScale);
        scene.Run(1);
        Assert.Equal("(0.00, 0.00, 0.00)", target.position.ToString());
    }

    [Fact]
    public void MailReachesTheLocalServerOnlyWhenItRuns()
    {
        Assert.Contains("Exception caught", Output(() => scene.system.SendMessage("send", "hello")));
        string script = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/mailserver.py");
        using Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", script) { RedirectStandardOutput = true });
        // Waits for the server's first line so that the mail is not sent before the server
        // listens.
        Assert.StartsWith("listening", server.StandardOutput.ReadLine());
        scene.system.SendMessage("send", "hello");
        server.Kill();
        Assert.Contains("Subject: Hi Alex\n\nhello\n", server.StandardOutput.ReadToEnd());
    }

    [Fact]
    public void ExampleTakesActionsUntilTheGameQuits()
    {
        // Scripted input: open the language window, choose French, give one unknown action, then
        // press Escape with only the menu open, which quits.
        Console.SetIn(new StringReader("click lang\nlang FR\nhop\nesc\n"));
        string output = Output(() => typeof(Scene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        Assert.Contains("open: menu, language\n", output);
        // French selects index 2 of the locked mask heights, which is 110.
        Assert.Contains("section 2: Poire, locked, mask (300.00, 110.00)", output);
        Assert.Contains("unknown action: hop\n", output);
        Assert.EndsWith("quit\n", output);
    }
}
