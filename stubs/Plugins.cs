// Plain stand-ins for outside plug-ins (not the real ones): Google Play Games sign-in, answering from SignInSucceeds;
// the Android permission plug-in and its dialog, answering from Granted and UserGrants; MeshTK's mesh merging, the renderer's work.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder { public PlayGamesClientConfiguration Build() => new(); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool SignInSucceeds;
        public static readonly PlayGamesPlatform Instance = new();
        public readonly LocalUser localUser = new();
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public static void Activate() { }
        public void Authenticate(Action<bool> callback, bool silent) => callback(localUser.authenticated = SignInSucceeds);
    }

    public class LocalUser { public bool authenticated; }
}

public class AndroidPermissionCallback(Action<string> onGranted, Action<string> onDenied)
{
    internal readonly Action<string> granted = onGranted, denied = onDenied;
}

public static class AndroidPermissionsManager
{
    public static bool Granted, UserGrants = true;
    public static bool IsPermissionGranted(string permission) => Granted;

    // the system dialog answers on the next frame
    public static void RequestPermission(string[] permissions, AndroidPermissionCallback callback) =>
        new GameObject("PermissionDialog").AddComponent<Dialog>().answer = () => { foreach (var p in permissions) ((Granted = UserGrants) ? callback.granted : callback.denied)(p); };

    class Dialog : MonoBehaviour
    {
        internal Action answer;
        void Update() { answer(); Destroy(gameObject); }
    }
}

namespace MeshTK
{
    public static class CombineTools { public static void CombineChildren(GameObject parent) { } }
}
