// Plays Unity's part: boots the scenes, runs the player loop and turns each typed line into the player's
// input, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using ChartboostSDK;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host keeps no state of its own. Each input command changes Input, a Scenes object or an ad stub,
/// then runs one Engine.Frame so the scripts react to it. Only wait runs its frames itself.
/// </summary>
public static class Host
{
    static void Main()
    {
        Launch(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
        // Only Awake has been sent at this point, so no script has had Start yet.
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
        // The end of the input is a normal quit, which writes the PlayerPrefs.
        PlayerPrefs.Save();
    }

    public static void Launch(string playerPrefsPath)
    {
        Scenes.Register();
        Engine.Boot(playerPrefsPath);
    }

    /// <summary>Carries out one command and tells what the screen then shows.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // rest keeps the words after the first one together, so names with spaces survive the
        // split: "click  Reset high score" gives rest "Reset high score".
        string rest = words.Length == 0 ? "" : line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "wait":
                    // Engine.Run rounds seconds to whole frames ("wait 1" runs 50). The return
                    // skips the extra frame at the end of Command.
                    Engine.Run(Number(words[1]));
                    return Screen();
                case "tap":
                    // With fewer than two coordinates the tap lands on the screen's centre.
                    Input.mousePosition = words.Length > 2 ? new Vector3(Number(words[1]), Number(words[2]), 0)
                        : new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
                    Input.mouseButtonDown = true;
                    break;
                case "key":
                    Input.keyDown = rest;
                    break;
                case "click":
                    // Names repeat across menus (Accept, Cancel, Quit). Only a button that is
                    // interactable and in a shown menu can match, and the first registered match
                    // wins. With no match, only the frame runs.
                    Button button = Scenes.buttons.Find(b => b.gameObject.name == rest && b.interactable && Shown(b.gameObject));
                    if (button != null)
                        button.onClick.Invoke();
                    break;
                case "slide":
                    // The volume slider only answers while the Options menu is in view.
                    if (Scenes.volume != null && Shown(Scenes.volume.gameObject))
                        Scenes.volume.value = Number(words[1]);
                    break;
                case "land":
                case "fall":
                    // A block in state 1 counts as the dropped one. With none, Command answers at
                    // once and no frame runs.
                    BlockScript dropped = Array.Find(UnityEngine.Object.FindObjectsOfType<BlockScript>(), b => b.state == 1);
                    if (dropped == null)
                        return "no dropped block | " + Screen();
                    // land sets the block on the tower at the given x. fall moves it to the death
                    // zone, so the next fixed step's contacts find it there.
                    if (words[0] == "land")
                        Land(dropped, Number(words[1]));
                    else
                        dropped.transform.position = Scenes.deathZone.transform.position;
                    break;
                case "close":
                    // When both ads are up, the Chartboost one closes first.
                    if (Chartboost.onScreen != null)
                        Chartboost.closeInterstitial();
                    else if (StandInAdClient.interstitial != null)
                        StandInAdClient.CloseInterstitial();
                    break;
                case "leave":
                case "return":
                    // leave sends true and return sends false to every running script.
                    Engine.Broadcast("OnApplicationPause", words[0] == "leave");
                    break;
                default:
                    // An empty line or an unknown first word joins the bad-argument case below.
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // A missing argument (words[1] out of range) or an unreadable number ends here. No
            // frame runs.
            return "unknown command: " + line.Trim() + " | " + Screen();
        }
        Engine.Frame();
        return Screen();
    }

    /// <summary>The block comes to rest on top of the tower, or on the platform, stopped and turned as the block below.</summary>
    static void Land(BlockScript dropped, float x)
    {
        // The dropped block's half height stands for every block's, so a placed block's top is
        // taken as its centre plus this half.
        float half = dropped.GetComponent<BoxCollider2D>().size.y / 2;
        // The platform is the floor. At y -4 with height 1 its top is -3.5, so a 0.6-high block on
        // it rests at -3.2.
        float top = Scenes.platform.transform.position.y + Scenes.platform.size.y / 2;
        Quaternion turn = Quaternion.identity;
        foreach (BlockScript b in UnityEngine.Object.FindObjectsOfType<BlockScript>())
            if (b.state >= 2 && b.transform.position.y + half > top)
            {
                top = b.transform.position.y + half;
                turn = b.transform.rotation;
            }
        dropped.transform.position = new Vector3(x, top + half, 0);
        dropped.transform.rotation = turn;
        // Zeroing both velocities leaves the block at rest where it was put.
        dropped.rigidbody2D.velocity = Vector2.zero;
        dropped.rigidbody2D.angularVelocity = 0;
    }

    /// <summary>The scene, the visible texts, the menus in view, the lives, pause, volume and the ads on screen.</summary>
    public static string Screen()
    {
        var shown = new List<string> { "scene " + Engine.loadedLevel };
        foreach (Text t in Scenes.texts)
            if (t.text != "" && Shown(t.gameObject))
                shown.Add(t.gameObject.name + ": " + t.text);
        List<GameObject> inView = Scenes.menus.FindAll(InView);
        shown.Add("menus: " + (inView.Count == 0 ? "none" : string.Join(", ", inView.ConvertAll(m => m.name))));
        // Lives and pause are shown only in scene 2, the game.
        if (Engine.loadedLevel == 2)
            shown.Add("lives " + Scenes.lives.FindAll(l => l.activeSelf).Count + (GameControllerScript.gamePaused ? " | paused" : ""));
        // The invariant culture writes 0.5 with a dot whatever the locale.
        shown.Add("volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        if (StandInAdClient.banner != null)
            shown.Add("banner");
        if (StandInAdClient.interstitial != null || Chartboost.onScreen != null)
            shown.Add("ad: " + (Chartboost.onScreen != null ? "Chartboost" : "interstitial"));
        return string.Join(" | ", shown);
    }

    /// <summary>A menu is in view while its centre is within the camera's half height of 5.</summary>
    public static bool InView(GameObject menu)
    {
        // Scenes parks hidden menus at y 12, outside the ±5 view, so 12 gives false and 0 gives
        // true.
        return Math.Abs(menu.transform.localPosition.y) < 5;
    }

    static bool Shown(GameObject o)
    {
        // The walk goes up through the parents: any menu ancestor out of view hides the object
        // even while it is active.
        for (Transform t = o.transform; t != null; t = t.parent)
            if (Scenes.menus.Contains(t.gameObject) && !InView(t.gameObject))
                return false;
        return o.activeInHierarchy;
    }

    static float Number(string word)
    {
        // A comma decimal such as "2,5" throws FormatException and reads as an unknown command.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
