using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the main scene stand-in with fresh singletons, its own save folder and the log captured.
/// </summary>
public static class Scene
{
    public static string Folder;
    public static StringWriter Log;

    public static void Boot(bool newSave = true)
    {
        if (newSave)
        {
            Folder = Directory.CreateTempSubdirectory().FullName;
        }
        foreach (Type type in typeof(GL_Game).Assembly.GetTypes())
        {
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
            {
                type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
        Log = new StringWriter();
        Console.SetOut(Log);
        MainScene.Load(Folder);
    }

    public static void Drag(float dx, float dy, int frames = 1)
    {
        Input.mouseHeld = true;
        for (int i = 0; i < frames; i++)
        {
            Input.mousePosition = Input.mousePosition + new Vector3(dx, dy, 0);
            Player.Frame();
        }
    }

    public static void Release()
    {
        Input.mouseHeld = false;
        Player.Frame();
    }

    /// <summary>
    /// Starts play with a short forward drag and lets go.
    /// </summary>
    public static void StartPlay()
    {
        Drag(0, 0);
        Drag(0, 1);
        Release();
    }

    /// <summary>
    /// The Revive form's button: the ad plays, the form closes and the ball revives.
    /// </summary>
    public static void AcceptRevive()
    {
        GL_AD_Logic._instance.PlayAD("Revive");
        UI_Diplomats._instance.GetUIManager().CloseUIForms("Revive");
        Game.CharacterReviveSucceed();
    }

    public static int Count(string text)
    {
        return Log.ToString().Split(text).Length - 1;
    }

    public static GL_Game Game => GL_Game._instance;
    public static GL_Character Ball => GL_Character._instance;
    public static GL_CoreData Data => GL_CoreData._instance;
    // The name of the skin model the ball wears.
    public static string Worn => Ball.gameObject.GetComponentInChildren<GL_CharacterModel>().gameObject.name;
}
