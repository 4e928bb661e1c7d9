using System;
using System.IO;
using System.Text.RegularExpressions;
using Services;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as the start does, on a 1920x1080 screen, and keeps what it prints.
/// </summary>
static class Game {
    static StringWriter printed;

    public static void Start(RuntimePlatform platform = RuntimePlatform.Android, float seconds = 1f) {
        PlayerPrefs.DeleteAll();
        BillingService.answersPaid = false;
        BillingService.owned.Clear();
        Screen.width = 1920;
        Screen.height = 1080;
        Application.platform = platform;
        Console.SetOut(printed = new StringWriter());
        GameScene.Build();
        PlayerLoop.Run(seconds);
        Printed();
    }

    /// <summary>What the game printed since the last call.</summary>
    public static string Printed() {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>How many times the game printed the text since the last look.</summary>
    public static int Count(string text) => Printed().Split(text).Length - 1;

    public static GameObject Find(string name) => GameScene.Find(name);
    public static T Get<T>(string name) => GameScene.Find(name).GetComponent<T>();
    public static Vector3 Local(string name) => GameScene.Find(name).transform.localPosition;

    /// <summary>The first Play, through the introduction, until the dock is back.</summary>
    public static void Play() {
        Player.Click("PlayButton");
        PlayerLoop.Run(4.5f);
    }

    public static void ChangeRoom(string arrow, int times) {
        for (int i = 0; i < times; i++) {
            Player.Click(arrow);
            PlayerLoop.Run(1.1f);
        }
    }

    /// <summary>Opens the parental gate and taps its right or a wrong answer.</summary>
    public static void AnswerGate(bool right) {
        Player.Click("ParentsButton");
        PlayerLoop.Run(0.5f);
        Match question = Regex.Match(Get<UnityEngine.UI.Text>("GateQuestion").text, @"(\d+) x (\d+)");
        int product = int.Parse(question.Groups[1].Value) * int.Parse(question.Groups[2].Value);
        for (int i = 0; i < 3; i++) {
            if ((Get<UnityEngine.UI.Text>("Answer" + i + "Text").text == product.ToString()) == right) {
                Player.Click("Answer" + i);
                break;
            }
        }
        PlayerLoop.Run(0.5f);
    }
}
