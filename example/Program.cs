/*
 * Builds the two scenes in code and drives the engine from text commands, one per line. Main
 * registers both builders, asks for the prologue and runs one frame, which is when that load
 * happens. After that, each input line goes to Play until Application.Quit has been called or the
 * input ends. Register and Play are also what the tests call. The builders create objects and fill
 * script fields at once; a script's Start runs only in the next frame's broadcast, so its fields
 * are set by then.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: registers the two scenes, laid out as the editor would, loads the
/// prologue and plays typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Prologue");
        Engine.Frame();
        string line;
        // ReadLine gives null at the end of input, which ends the loop just as quitting does.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Register()
    {
        SceneManager.AddScene("Prologue", BuildPrologue);
        SceneManager.AddScene("Level 1", BuildLevel1);
    }

    /// <summary>Plays one command; an unknown or malformed one is named and skipped.</summary>
    public static void Play(string line)
    {
        // Runs of spaces count as one separator, so "wait  1" works. A blank line leaves no words,
        // so it reaches the default case with an empty first word.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                // These are screen coordinates, added to the camera's position. With the camera at
                // (0, 2, -10), as Level 1 starts, "mouse 0 -2" lands on (0, 0), where the dolphin
                // starts.
                case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2])); break;
                case "press": Input.SetMouseButton(int.Parse(words[1]), true); break;
                case "release": Input.SetMouseButton(int.Parse(words[1]), false); break;
                // The button is down for exactly one frame, so that frame's scripts see both a
                // fresh press and a held button. From the next frame on the button is up.
                case "click":
                    Input.SetMouseButton(int.Parse(words[1]), true);
                    Engine.Frame();
                    Input.SetMouseButton(int.Parse(words[1]), false);
                    break;
                // A name that is not in KeyCode throws ArgumentException and is reported as a bad
                // command. Input.EndFrame clears the key, so it counts as down for the next frame
                // only.
                case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "wait":
                    // Seconds become whole frames of Time.deltaTime, rounded. For example, 1 gives
                    // 50 frames and 0.02 gives one; zero or a negative time runs none.
                    for (int frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); frames > 0; frames--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "look": Console.Write(Engine.Describe()); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }

    static void BuildPrologue()
    {
        // The Prologue script is added before its pictures exist; that is fine because its Start
        // waits for the next frame.
        var prologue = new GameObject("Prologue").AddComponent<Prologue>();
        prologue.pic1 = new GameObject("Picture 1").AddComponent<Image>();
        prologue.pic2 = new GameObject("Picture 2").AddComponent<Image>();
    }

    static void BuildLevel1()
    {
        // The camera starts 2 above and 10 behind the dolphin's start. Because ScreenToWorldPoint
        // adds the camera's position to the cursor, this placement decides where each "mouse"
        // command lands in the world.
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<Camera>();

        var dolphin = Place("Dolphin", 0);
        dolphin.tag = "Dolphin";
        dolphin.AddComponent<Rigidbody2D>();
        // The dolphin's collider is not a trigger. The engine treats a pair as a trigger when
        // either collider is one, so the dolphin gets trigger messages from the zones and
        // collision messages from the switch and the big fish, whose colliders are not triggers.
        Circle(dolphin, 0.5f, false);
        dolphin.AddComponent<SpriteRenderer>();
        camera.AddComponent<CameraFollows>().target = dolphin.transform;

        // The echo is a prefab: it is inactive, so the engine neither moves it, shows it nor sends
        // it messages. Copies made from it by Instantiate start active. Gravity 0 keeps a copy on
        // a straight line.
        var echo = new GameObject("Echo");
        echo.AddComponent<Rigidbody2D>().gravityScale = 0;
        echo.AddComponent<SpriteRenderer>();
        echo.SetActive(false);

        var swimming = dolphin.AddComponent<Swimming>();
        swimming.echoPrefab = echo;
        swimming.echoSound = new AudioClip("echo");
        swimming.speedBoostSound = new AudioClip("speed boost");
        dolphin.AddComponent<DolphinScaleAdjuster>();
        var oxygen = dolphin.AddComponent<OxygenBar>();
        oxygen.oxygenSlider = new GameObject("Oxygen").AddComponent<Slider>();
        oxygen.dolphin = dolphin;
        oxygen.restoreSound = new AudioClip("oxygen restored");

        // The icon and the tip start hidden by having their Image off. The hint and the end keep
        // their Image on and are handed over as GameObjects, so whether they show depends on the
        // object being active.
        Image pearlIcon = UiImage("Pearl icon", false), tip = UiImage("Tip", false);
        GameObject hint = UiImage("Hint", true).gameObject, end = UiImage("The End", true).gameObject;

        // The level runs along the x axis: start zone 0, hint 6, pearl 10, bubble 14, sea snake
        // 20, switch 26, hidden bubble 28, big fish 34, end 44.
        var startZone = Place("Start zone", 0);
        Circle(startZone, 3, true);
        var firstSeconds = startZone.AddComponent<FirstSeconds>();
        firstSeconds.areaOfEffect = startZone;
        firstSeconds.infoImage = tip;

        var hintZone = Place("Hint zone", 6);
        Circle(hintZone, 1, true);
        hintZone.AddComponent<TriggerImage>().imageObject = hint;

        var pearl = Place("Pearl", 10);
        Circle(pearl, 0.5f, true);
        pearl.AddComponent<SpriteRenderer>();
        var pearlScript = pearl.AddComponent<PearlScript>();
        // This is the same Image that the big fish receives below.
        pearlScript.pearlImage = pearlIcon;
        pearlScript.dolphin = dolphin;

        var bubble = Place("Bubble", 14);
        Circle(bubble, 0.5f, true);
        bubble.AddComponent<SpriteRenderer>();
        bubble.AddComponent<OxygenBubble>();

        var snake = Place("Sea snake", 20);
        Circle(snake, 1.5f, true);
        snake.AddComponent<SpriteRenderer>();
        snake.AddComponent<SeaSnake>();

        var hiddenBubble = Place("Hidden bubble", 28, 3);
        // The collider and sprite both start off. The engine's Touch skips disabled colliders, so
        // nothing can touch this bubble until its collider is enabled.
        Circle(hiddenBubble, 0.5f, true).enabled = false;
        hiddenBubble.AddComponent<SpriteRenderer>().enabled = false;
        hiddenBubble.AddComponent<OxygenBubble>();

        var trapSwitch = Place("Switch", 26);
        Circle(trapSwitch, 1, false);
        trapSwitch.AddComponent<Trigger>().targetObject = hiddenBubble;

        var bigFish = Place("Big fish", 34);
        Circle(bigFish, 1.5f, false);
        bigFish.AddComponent<SpriteRenderer>();
        bigFish.AddComponent<Animator>();
        var fish = bigFish.AddComponent<BigFish>();
        fish.dolphin = dolphin;
        fish.pearlImage = pearlIcon;
        fish.animationSound = new AudioClip("big fish");

        var endZone = Place("End", 44);
        Circle(endZone, 1, true);
        endZone.AddComponent<EndGame>().endGameImage = end;
    }

    /// <summary>
    /// y defaults to 0; only the hidden bubble sits off the axis, 3 units up.
    /// </summary>
    static GameObject Place(string name, float x, float y = 0)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        return obj;
    }

    /// <summary>
    /// The collider is returned so the caller can change it further, as the hidden bubble does by
    /// disabling it.
    /// </summary>
    static CircleCollider2D Circle(GameObject obj, float radius, bool isTrigger)
    {
        var circle = obj.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
        return circle;
    }

    static Image UiImage(string name, bool enabled)
    {
        var image = new GameObject(name).AddComponent<Image>();
        image.enabled = enabled;
        return image;
    }
}
