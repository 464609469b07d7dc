// Stand-in for the Facebook SDK: there is no Facebook here. Login succeeds unless loginCancelled is set;
// a feed post is printed.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
}

public static class FB
{
    /// <summary>Set by a test: the player cancels the login.</summary>
    public static bool loginCancelled;

    public static bool IsLoggedIn { get; private set; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
    {
        onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = !loginCancelled;
        Debug.Log(IsLoggedIn ? "Facebook: logged in" : "Facebook: login cancelled");
        callback(new FBResult());
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        Debug.Log("Facebook post: " + link + " | " + linkName + " | " + linkCaption + " | " + linkDescription);
        callback(new FBResult());
    }
}
