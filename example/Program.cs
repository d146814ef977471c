/*
 * Runs the game without a screen: Main hands each console line to one GameScene until input ends
 * or the game quits. GameScene's constructor gives Build to Engine.Load, which creates the
 * components and fills their private fields by reflection before the objects are woken. Command
 * applies weights, play and pause, Variables settings and result printing. The wait command steps
 * the engine in fixed 0.02 s frames and then prints Status, a one-line summary of the scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the scene as the engine would load it, runs its frames and
/// reads typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = new GameScene();
        string line;
        // Quitting is checked before each read, so no line is consumed after the game quits.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            scene.Command(line);
        }
        if (Engine.HasQuit)
        {
            Console.WriteLine("the game quit");
        }
    }
}

public class GameScene
{
    public const float Step = 0.02f;

    public Variables Variables;
    public LevelDatas LevelDatas;
    public GameManager GameManager;
    public AudioManager AudioManager;
    public RectTransform[] LeftBar;
    public RectTransform[] RightBar;
    public Text LeftText;
    public Text RightText;
    public TextMeshPro Total;
    public TextMeshPro Reward;
    public Canvas LeftPopup;
    public Canvas RightPopup;
    public Toggle Toggle;
    public SwitchBox Switch;
    public GameObject UpdateNotice;
    public SaveManager SaveManager;
    public CommunicationManagerHandler Communication;
    public Mesh SharedMesh;
    public MeshFilter MeshFilter;

    /// <summary>
    /// Loads the scene; its first frame runs with the first wait, so that settings given before it
    /// hold from the start.
    /// </summary>
    public GameScene()
    {
        Engine.Load(Build);
    }

    private void Build()
    {
        // The plate weights are static, so they are zeroed for each new scene instead of carrying
        // over from an earlier one.
        PressurePlates.LeftWeight = PressurePlates.RightWeight = 0;
        Add<Settings>();
        // Made here so Singleton<Variables>.Instance finds this object, the same one the set
        // command writes.
        Variables = Add<Variables>();
        LevelDatas = Add<LevelDatas>();
        // Arrow reads DefaultColor, so the materials must exist before the arrows are made.
        LevelDatas.DefaultColor = new Material { name = "Default" };
        LevelDatas.IsInIntervalColor = new Material { name = "IsInInterval" };
        LevelDatas.TooHighColor = new Material { name = "TooHigh" };
        LevelDatas.UnderValueColor = new Material { name = "UnderValue" };
        LevelDatas.LeftArrow = Arrow("LeftArrow");
        LevelDatas.RightArrow = Arrow("RightArrow");
        // The left way runs through x = -8, -3 and -1, then to z = 10; the right way mirrors it at
        // positive x.
        LevelDatas.LeftWay = Way("Left", -1);
        LevelDatas.RightWay = Way("Right", 1);
        LevelDatas.LeftFreightElevator = new GameObject("LeftFreightElevator");
        LevelDatas.RightFreightElevator = new GameObject("RightFreightElevator");
        Add<TimerManager>();
        GameManager = Add<GameManager>();
        // GameManager's Awake passes this object to FeetPressure, so it must be set during Build,
        // before the scene is woken.
        Set(GameManager, "staticVRData", ScriptableObject.CreateInstance<StaticVRData>());

        // As an asset the box gets no engine calls; it serves only as BoxesMovesManager's prefab.
        var box = Engine.Asset(new GameObject("Box"));
        box.AddComponent<BoxesMovesBehaviours>();
        Set(Add<BoxesMovesManager>(), "objectPrefab", box);
        Add<ArrowsColorsManager>();

        var popups = Add<WarningPopupManager>();
        Set(popups, "leftPopup", LeftPopup = Popup("LeftPopup"));
        Set(popups, "rightPopup", RightPopup = Popup("RightPopup"));

        var feedback = Add<StaticVRFeedbackUIManager>();
        LeftBar = Bar(feedback, "left", out LeftText);
        RightBar = Bar(feedback, "right", out RightText);

        var score = Add<DisplayScore>();
        Set(score, "total", Total = new GameObject("Total").AddComponent<TextMeshPro>());
        Set(score, "reward", Reward = new GameObject("Reward").AddComponent<TextMeshPro>());

        var sounds = ScriptableObject.CreateInstance<SoundData_SO>();
        // Each public AudioClip field gets a 0.5 s clip named after the field, so each printed
        // sound line names the field.
        foreach (var field in typeof(SoundData_SO).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(sounds, new AudioClip { name = field.Name, length = 0.5f });
        }
        AudioManager = Add<AudioManager>();
        Set(AudioManager, "SoundDatas", sounds);

        var plane = Engine.Asset(new GameObject("Airplane"));
        plane.AddComponent<AirplaneMoves>();
        var airplanes = Add<AirplaneManager>();
        Set(airplanes, "airplanePrefabs", plane.GetComponent<AirplaneMoves>());
        Set(airplanes, "wayPoints", new List<Transform> { Point("PlaneStart", -300, 50, 0), Point("PlaneEnd", 300, 50, 0) });

        var displayMode = Add<DisplayModeManager>();
        displayMode.gpv2_ghost = Toggle = new GameObject("Toggle").AddComponent<Toggle>();
        displayMode.displayModeSwitch = Switch = new GameObject("Switch").AddComponent<SwitchBox>();
        Switch.cursor = new GameObject("Cursor").AddComponent<RectTransform>();
        // The event is created before the display-mode manager subscribes to it.
        Switch.OnValueChanged = new SwitchBox.UnityEventInt();
        Switch.OnValueChanged.AddListener(displayMode.SetSecondDisplayMode);

        var notifications = Add<UpdateNotificationManager>();
        notifications.NotificationPopUp = UpdateNotice = new GameObject("UpdateNotice");
        notifications.softwareInformations = Add<SoftwareInformations>();
        notifications.softwareInformations.softwareVersion = "1.0.0";

        SaveManager = Add<SaveManager>();
        SaveManager.communicationManagerOutput = Communication = Add<CommunicationManagerHandler>();
        // The end command reads CommunicationModules[0], so this module must exist.
        Communication.CommunicationModules.Add(new CommunicationModule());

        var meshObject = new GameObject("Mesh");
        MeshFilter = meshObject.AddComponent<MeshFilter>();
        // SharedMesh keeps the original, since the first read of MeshFilter.mesh swaps sharedMesh
        // for a copy named "Cube Instance".
        MeshFilter.sharedMesh = SharedMesh = new Mesh { name = "Cube" };
        meshObject.AddComponent<Test>();
    }

    public void Command(string line)
    {
        // Dropping empty entries makes repeated spaces harmless and gives a blank line no words,
        // which the null case ignores.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "weights" when words.Length == 3:
                    // If only the second number fails to parse, the left weight has already
                    // changed.
                    PressurePlates.LeftWeight = Number(words[1]);
                    PressurePlates.RightWeight = Number(words[2]);
                    break;
                case "play":
                    GameManager.GameState.Play();
                    AudioManager.PlayStartGame();
                    break;
                case "pause":
                    GameManager.GameState.Pause();
                    AudioManager.PlayPauseGame();
                    break;
                case "switch":
                    Switch.ToggleValue();
                    break;
                case "set" when words.Length == 3:
                    // Only public fields match, and only by exact name; the value is converted to
                    // the field's type, so "set HoldTime 3" gives 3f and "set HoldTimeSucceeded
                    // 2.5" throws FormatException.
                    var field = typeof(Variables).GetField(words[1]) ?? throw new FormatException();
                    field.SetValue(Variables, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                    break;
                case "end":
                    // Each parameter of the first module prints its English name, the text of its
                    // Text component and its suffix.
                    SaveManager.AddTimeToCommunicationManager();
                    foreach (var parameter in Communication.CommunicationModules[0].Parameters.Values)
                    {
                        Console.WriteLine($"result: {parameter.Name["English"]} = {parameter.Value} {parameter.Suffix}");
                    }
                    break;
                case "wait" when words.Length == 2:
                    var seconds = Number(words[1]);
                    // The frame count is Math.Round(seconds / Step): wait 1 runs 50 frames, while
                    // wait 0.01 gives 0.5, which rounds to even, so no frame runs; a quit stops
                    // the frames early.
                    for (var i = 0; i < Math.Round(seconds / Step) && !Engine.HasQuit; i++)
                    {
                        Engine.Step(Step);
                        // The clock reads exactly one step only after the scene's first frame, so
                        // the update notice is reported once per scene.
                        if (Time.time == Step)
                        {
                            Console.WriteLine("update notice: " + (UpdateNotice.activeSelf ? "shown" : "hidden"));
                        }
                    }
                    // Status is printed even when no frame ran.
                    Console.WriteLine(Status());
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (FormatException)
        {
            // Only FormatException is caught: an unknown command, a wrong word count, a bad number
            // or an unknown Variables field prints this line, and reading goes on.
            Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>
    /// What the screen would show.
    /// </summary>
    public string Status()
    {
        // Finished is tested before running because a timer stops playing when it finishes.
        var timer = GameManager.SessionTime.Timer;
        var boxes = Object.FindObjectsOfType<BoxesMovesBehaviours>().Select(b => " box " + b.transform.position);
        var planes = Object.FindObjectsOfType<AirplaneMoves>().Select(p => " plane " + p.transform.position);
        return $"t={Time.time:F2} foot={GameManager.FootDirection.CurrentFootDirection} total={Total.text} reward={Reward.text}"
            + $" pressure={LeftText.text}/{RightText.text}"
            + $" arrows={LevelDatas.LeftArrow.GetComponent<MeshRenderer>().material.name}/{LevelDatas.RightArrow.GetComponent<MeshRenderer>().material.name}"
            + $" popups={(LeftPopup.gameObject.activeSelf ? "left" : "-")}/{(RightPopup.gameObject.activeSelf ? "right" : "-")}"
            + string.Concat(boxes) + string.Concat(planes)
            + $" switch={Switch.value} cursor={Switch.cursor.anchorMin.x:F2}-{Switch.cursor.anchorMax.x:F2} toggle={Toggle.isOn}"
            + $" timer={(timer.IsFinished ? "finished" : timer.IsPlaying ? "running" : "stopped")}";
    }

    /// <summary>
    /// The invariant culture makes the dot the decimal mark in every locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Only a private or protected instance field declared on the target's runtime type is found;
    /// an unknown name makes GetField return null and the call throw.
    /// </summary>
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    private static Transform Point(string name, float x, float y, float z)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    // Spawn on the elevator, platform, exit, and end of the way.
    private static List<Transform> Way(string side, float sign) => new()
    {
        Point(side + "Spawn", 8 * sign, 0, 0), Point(side + "Platform", 3 * sign, 0, 0),
        Point(side + "Exit", 1 * sign, 0, 0), Point(side + "End", 1 * sign, 0, 10),
    };

    private GameObject Arrow(string name)
    {
        var arrow = new GameObject(name);
        arrow.AddComponent<MeshRenderer>().material = LevelDatas.DefaultColor;
        return arrow;
    }

    /// <summary>
    /// Popups start hidden; Status shows one only while its object is active.
    /// </summary>
    private static Canvas Popup(string name)
    {
        var popup = new GameObject(name).AddComponent<Canvas>();
        popup.gameObject.SetActive(false);
        return popup;
    }

    // Under pressure, too high, confidence interval, arrow and text position, then the text.
    private static RectTransform[] Bar(StaticVRFeedbackUIManager feedback, string side, out Text text)
    {
        // Each part fills the private field named side plus part, such as leftUnderPressure; in
        // the returned array, index 0 is under pressure and index 4 the text position.
        var names = new[] { "UnderPressure", "TooHighPressure", "ConfidenceIntervalPressure", "Arrow", "TextPosition" };
        var bar = names.Select(n => new GameObject(side + n).AddComponent<RectTransform>()).ToArray();
        for (var i = 0; i < names.Length; i++)
        {
            Set(feedback, side + names[i], bar[i].gameObject);
        }
        Set(feedback, side + "TextValue", text = new GameObject(side + "TextValue").AddComponent<Text>());
        return bar;
    }
}
