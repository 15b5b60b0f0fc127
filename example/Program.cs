// The start: does the Unity player's part. It loads the main scene stand-in, then reads one command a
// line (see README.md) for the player's finger, the obstacles and the forms' buttons, and after each
// prints the log and a status line.
using System;
using System.IO;
using UnityEngine;

Directory.CreateDirectory("save");
GL_GameEvent._instance.RegisterEvent(EEventID.GameState, p => Debug.Log("State " + ((EventParam<EGameState>)p)._value));
MainScene.Load(Path.GetFullPath("save"));
PrintStatus();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    string arg = words.Length > 1 ? words[1] : "";
    GL_Game game = GL_Game._instance;
    GL_CoreData data = GL_CoreData._instance;
    switch (words[0])
    {
        case "wait":
            Player.Run(float.Parse(arg));
            break;
        case "press":
        case "release":
            Input.mouseHeld = words[0] == "press";
            Player.Frame();
            break;
        case "drag":
            Input.mousePosition = Input.mousePosition + new Vector3(float.Parse(arg), float.Parse(words[2]), 0);
            Player.Frame();
            break;
        case "hit":
            GL_Character._instance.Collider_Dead();
            break;
        case "revive":
            // The Revive form's button: it is there only while the offer runs.
            if (game.GameState == EGameState.GameRevive)
            {
                GL_AD_Logic._instance.PlayAD("Revive");
                UI_Diplomats._instance.GetUIManager().CloseUIForms("Revive");
                game.CharacterReviveSucceed();
            }
            break;
        case "restart":
            game.RefreshLevel();
            break;
        case "pause":
        case "resume":
            game.GamePause(words[0] == "pause");
            break;
        case "mode":
            game.SwitchGameMode(Enum.Parse<EGameMode>(arg));
            break;
        case "sound":
            data.AudioOn = arg == "on";
            break;
        case "music":
            data.BGMAudioOn = arg == "on";
            break;
        case "language":
            data.Language = (ELanguage)int.Parse(arg);
            break;
        case "skin":
            // The skin shop: saves the current skin, which is put on at the next level.
            data._archivedData._skinArchivedData._curSkinIndex = int.Parse(arg);
            data.SaveData();
            break;
        case "policy":
            game.FirstGuideLoadAD();
            break;
        case "clear":
            data.ClearData_Character();
            GL_SkinUnlock._instance.Init(data._archivedData._skinArchivedData);
            break;
        default:
            Console.WriteLine("Unknown command: " + line);
            break;
    }
    PrintStatus();
}

static void PrintStatus()
{
    GL_Game game = GL_Game._instance;
    GL_CoreData data = GL_CoreData._instance;
    // Endless draws a new random level on every call, so it is not asked.
    string level = game.GameMode == EGameMode.EndLess ? "random" : data.GetLevelNum().ToString();
    Console.WriteLine($"[{Time.time:F2}s] state {game.GameState}, mode {game.GameMode}, level {level}, ball {GL_Character._instance.transform.position}, progress {GL_Character._instance._levelPer:F2}, best {data.GetBest():F2}");
}
