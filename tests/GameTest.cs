using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test in a fresh Level 1, as the start builds it, with the cursor on the dolphin.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Program.Register();
        Play("release 0", "release 1", "mouse 0 -2");
        SceneManager.LoadScene("Level 1");
        Engine.Frame();
    }

    protected string Output => output.ToString();

    protected static void Play(params string[] commands) => Array.ForEach(commands, Program.Play);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Dolphin => Find<Swimming>().gameObject;

    protected static float Speed => Dolphin.GetComponent<Rigidbody2D>().velocity.magnitude;

    /// <summary>The body of the echo in flight, if there is one.</summary>
    protected static Rigidbody2D Echo => UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().SingleOrDefault(b => b.gameObject != Dolphin);

    protected static float Oxygen => Find<OxygenBar>().oxygenSlider.value;

    /// <summary>Puts the dolphin, still, at (x, y), with the camera over it as it would follow.</summary>
    protected static void Teleport(float x, float y = 0)
    {
        Dolphin.transform.position = new Vector3(x, y);
        Dolphin.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Camera.main.transform.position = Dolphin.transform.position + Find<CameraFollows>().offset;
        Engine.Frame();
    }

    protected int Count(string text) => Output.Split(text).Length - 1;
}
