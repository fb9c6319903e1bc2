/*
 * Runs the scene as a console program. It runs one frame and prints what is on screen, then turns
 * each input line into one action. It then runs the scene for the time that action asks, at least
 * one frame, and prints again. A line that can't be parsed only prints a message, and the loop
 * ends at end of input or once the game asks to quit.
 */
using UnityEngine;

// Старт: сцена игры, действия со стандартного ввода, после каждого - что на экране.
Scene scene = new Scene();
scene.Run(0);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : "";
    float seconds = 0;
    try
    {
        // Only the "open" actions are two words, so for them the whole trimmed line is the switch
        // key; for every other action the first word is.
        switch (words[0] == "open" ? line.Trim() : words[0])
        {
            case "esc": Input.Release(KeyCode.Escape); break;
            // Sections are numbered from 1, so "click 2" invokes sections[1]; a non-number or a
            // number outside 1..3 throws, and the catch below handles it.
            case "click": (arg == "lang" ? scene.langButton : scene.sections[int.Parse(arg) - 1]).onClick.Invoke(); break;
            case "open rate": scene.rateWindow.SetActive(true); break;
            case "open instruction":
                scene.instruction.SetActive(true);
                scene.mainMenu.SetActive(false);
                break;
            case "lang":
                LanguageManager.Lang = Enum.Parse<LanguageManager.Langs>(arg);
                scene.langWindow.SetActive(false);
                break;
            case "wait": seconds = float.Parse(arg); break;
            case "mail": scene.system.SendMessage("send", arg); break;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
    {
        Console.WriteLine("unknown action: " + line);
        // Skipping both the frames and the print leaves the game's state and the last printout as
        // they were.
        continue;
    }
    scene.Run(seconds);
    if (Application.quitRequested)
    {
        Console.WriteLine("quit");
        break;
    }
    Print();
}

void Print()
{
    Console.WriteLine("open: " + string.Join(", ", scene.windows.Where(w => w.activeSelf).Select(w => w.name)));
    for (int i = 0; i < 3; i++)
        Console.WriteLine($"section {i + 1}: {scene.sectionName[i].text}, {scene.sectionImage[i].sprite.name}, mask {scene.sectionMask[i].rectTransform.sizeDelta}");
    Console.WriteLine($"language button: {scene.langImage.sprite.name}, pressed {scene.langButton.spriteState.pressedSprite.name}");
    if (scene.forfeit.activeSelf)
        Console.WriteLine($"forfeit: {scene.forfeitTitle.text}: {scene.forfeitBody.text} [{scene.forfeitImage.sprite.name}]");
    Transform target = scene.target.transform;
    Console.WriteLine($"cubeA {scene.cubeA.transform.position}, cubeB {scene.cubeB.transform.position}, target {target.position} {target.eulerAngles} {target.localScale}");
}
