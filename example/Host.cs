// Does Unity's part for the game in src/: builds each scene's objects as the scene would, sends
// Awake, Start and FixedUpdate, and turns typed commands into clicks.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Order matters: BuildGame pairs index i with the i-th answer handler and the i-th label
    /// character, and the tests map a wall colour's index to a name here.
    /// </summary>
    public static readonly string[] ColourNames = { "red", "yellow", "blue", "green", "purple" };
    string scene;
    /// <summary>
    /// Static, so a new Host's first Load destroys whatever an earlier Host in the same process
    /// built, and the tests start from a clean StartScene.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();

    public Host()
    {
        // Resets static state an earlier Host may have left, such as a zero time scale or a quit
        // request, before the first scene is built.
        Time.timeScale = 1f;
        Application.quitRequested = false;
        Load("StartScene");
    }

    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine(host.Status());
        string line;
        // The quit flag is checked before each read, so with input "quit" then "start" the second
        // line is never run.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Run(line));
        }
    }

    // One command: a button's name, with X Y screen coordinates or none, or wait SECONDS.
    public string Run(string line)
    {
        // Every word after the first must parse as a float, or the whole command is rejected
        // before anything runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        List<float> numbers = new List<float>();
        for (int i = 1; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], out float number))
            {
                return $"not a number: {words[i]}";
            }
            numbers.Add(number);
        }
        string name = words.Length > 0 ? words[0] : "";
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (name == "wait" && numbers.Count == 1)
        {
            // The wait runs in whole fixed steps: wait 0.5 with a 0.02 step gives 25 steps, and
            // wait 0.01 rounds to 0. The loop stops as soon as a scene change is requested, so no
            // further FixedUpdate reaches the scene being left.
            for (int step = (int)Math.Round(numbers[0] / Time.fixedDeltaTime); step > 0 && SceneManager.requestedScene == null; step--)
            {
                // A zero time scale still uses up the steps but sends nothing, so paused time
                // passes without moving anything.
                if (Time.timeScale > 0f)
                {
                    Send("FixedUpdate");
                }
            }
        }
        else if (button != null && (numbers.Count == 0 || numbers.Count == 2))
        {
            Click(button, numbers);
        }
        else
        {
            return $"no such command in {scene}: {line}";
        }
        // Loading waits until the command has finished, so a handler that requested a scene never
        // sees its own objects destroyed in the middle of its call.
        if (SceneManager.requestedScene != null)
        {
            Load(SceneManager.requestedScene);
        }
        return Status();
    }

    public string Status()
    {
        if (scene != "GameScene")
        {
            return scene;
        }
        TextMeshPro wallText = GameObject.Find("Wall").GetComponent<TextMeshPro>();
        string score = GameObject.Find("Score").GetComponent<Text>().text;
        string settings = GameObject.Find("SettingsPanel").activeSelf ? "open" : "closed";
        return $"{scene} word={wallText.text} ink={wallText.faceColor} x={wallText.transform.position.x:0.00} score={score} settings={settings}";
    }

    // At its rect's centre unless X Y are given; as Unity's event system does, every active and
    // enabled click handler on the object takes the click.
    void Click(Button button, List<float> numbers)
    {
        RectTransform rect = button.GetComponent<RectTransform>();
        // With the default centred pivot, rect.center is (0,0), so the click lands on the position
        // itself, for example (100,100) for the start button.
        Vector2 point = numbers.Count == 2 ? new Vector2(numbers[0], numbers[1]) : rect.position + rect.rect.center;
        foreach (IPointerClickHandler handler in button.gameObject.GetComponents<IPointerClickHandler>())
        {
            // Handlers under an inactive parent are skipped, so close and menu, which sit under
            // the initially inactive SettingsPanel, ignore clicks while it is hidden.
            if (((Behaviour)handler).isActiveAndEnabled)
            {
                handler.OnPointerClick(new PointerEventData { position = point });
            }
        }
    }

    void Load(string name)
    {
        // Cleared first so that the request now being served is not loaded again after the next
        // command.
        SceneManager.requestedScene = null;
        foreach (GameObject old in objects)
        {
            GameObject.Destroy(old);
        }
        objects.Clear();
        scene = name;
        if (name == "GameScene")
        {
            BuildGame();
        }
        else
        {
            BuildMenu();
        }
        // Every object gets Awake before any gets Start, and both run after BuildMenu or BuildGame
        // has wired all the references.
        Send("Awake");
        Send("Start");
    }

    void Send(string message)
    {
        foreach (GameObject made in objects)
        {
            // Skips objects destroyed during this pass, which the stub's == reports as null.
            if (made != null)
            {
                made.SendMessage(message);
            }
        }
    }

    GameObject Make(string name, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        objects.Add(made);
        made.transform.SetParent(parent);
        return made;
    }

    Button MakeButton(string name, UnityAction onClick, Transform parent = null)
    {
        GameObject made = Make(name);
        // The RectTransform replaces the Transform made with the object, so the parent is set on
        // it; a parent given to Make would be lost with the old Transform.
        made.AddComponent<RectTransform>().SetParent(parent);
        Button button = made.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // StartScene, WinScene and LoseScene: the round start button covers (50,50) to (150,150).
    void BuildMenu()
    {
        GameObject menu = Make("Menu");
        Button start = MakeButton("start", menu.AddComponent<开始游戏>().gotoGameScene);
        start.gameObject.AddComponent<圆形按钮>();
        start.transform.position = new Vector3(100, 100, 0);
        start.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        MakeButton("quit", menu.AddComponent<退出游戏>().quitGame);
    }

    void BuildGame()
    {
        GameObject player = Make("Player");
        player.transform.position = new Vector3(12, 1, 0);
        GameObject wallObject = Make("Wall");
        MovingWall wall = wallObject.AddComponent<MovingWall>();
        游戏管理 manager = Make("GameManager").AddComponent<游戏管理>();
        UnityAction[] answers = { manager.OnRedButton, manager.OnYellowButton, manager.OnBlueButton, manager.OnGreenButton, manager.OnPurpleButton };
        Button[] colours = new Button[ColourNames.Length];
        for (int i = 0; i < colours.Length; i++)
        {
            colours[i] = MakeButton(ColourNames[i], answers[i]);
            // Each label is a child object of its button that holds the character at index i of
            // the string.
            Make(ColourNames[i] + " label", colours[i].transform).AddComponent<Text>().text = "红黄蓝绿紫".Substring(i, 1);
        }
        wall.Player = player;
        wall.wallText = wallObject.AddComponent<TextMeshPro>();
        wall.gameManager = manager;
        manager.wallController = wall;
        manager.wallTextObject = wallObject;
        manager.RedButton = colours[0];
        manager.YellowButton = colours[1];
        manager.BlueButton = colours[2];
        manager.GreenButton = colours[3];
        manager.PurpleButton = colours[4];
        manager.scoreText = Make("Score").AddComponent<Text>();
        设置面板测试 settings = Make("Canvas").AddComponent<设置面板测试>();
        GameObject panel = Make("SettingsPanel");
        panel.SetActive(false);
        MakeButton("settings", settings.OpenSettings);
        MakeButton("close", settings.CloseSettings, panel.transform);
        MakeButton("menu", settings.gotoStartScene, panel.transform);
        settings.settingsPanel = panel;
        settings.colorButtons = colours;
    }
}
