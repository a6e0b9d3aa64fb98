using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the example at the main menu with a fresh game saved in a folder of its own
public abstract class Play
{
    protected Play()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Data.GameSave = JsonUtility.FromJson<Data>("{}");
        Core.LoadGameOnStart = true;
        PhotonNetwork.ConnectionFails = PhotonNetwork.ServerFull = PlayGamesPlatform.SignInSucceeds = PlayGamesPlatform.Instance.localUser.authenticated = false;
        AndroidPermissionsManager.Granted = false;
        Program.Start();
    }

    protected static void Run(params string[] lines) { foreach (var line in lines) Program.Run(line); }
    protected static T Find<T>() => Object.FindObjectsOfType<T>().FirstOrDefault();
    protected static string[] Texts(string name) => Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == name).Select(t => t.text).ToArray();
    protected static void BuyHatch() => Run("call MainMenu.StartNewGame", "click Used Cars", "click Turbo Hatch", "click Buy");
}
