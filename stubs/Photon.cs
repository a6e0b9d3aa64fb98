// Stand-in for the Photon plug-in and server (not the real ones): one room, callbacks a frame later, buffered RPCs
// reaching each later connect by viewID; ConnectionFails and ServerFull are settings.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class PunBehaviour : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnPhotonMaxCccuReached() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer player) { }
    }
}

public enum DisconnectCause { ExceptionOnConnect }
public enum PhotonTargets { OthersBuffered }
public class PunRPC : Attribute { }
public class TypedLobby { public static readonly TypedLobby Default = new(); }
public class RoomOptions { public byte MaxPlayers; }
public class PhotonPlayer { }

public class PhotonView : MonoBehaviour
{
    public int viewID;
    public bool isMine => viewID / 1000 == PhotonNetwork.actor;
    /// <summary>
    /// The target is ignored and the call is only stored for later joiners; with OthersBuffered PUN
    /// also sends it at once to others in the room.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => PhotonNetwork.buffered.Add((PhotonNetwork.actor, viewID, methodName, parameters));
}

public static class PhotonNetwork
{
    public static bool ConnectionFails, ServerFull, connected;
    public static string playerName;
    internal static int actor;
    internal static List<(int actor, int view, string method, object[] args)> buffered = new();
    static readonly Queue<Action> events = new();
    static int views;
    static bool roomCreated;

    class PhotonHandler : MonoBehaviour
    {
        void Update() { while (events.Count > 0) events.Dequeue()(); }
    }

    static void Send(Action<Photon.PunBehaviour> callback) =>
        events.Enqueue(() => { foreach (var b in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>()) callback(b); });

    public static bool ConnectUsingSettings(string gameVersion)
    {
        new GameObject("PhotonMono").AddComponent<PhotonHandler>();
        if (ConnectionFails) Send(b => b.OnConnectionFail(DisconnectCause.ExceptionOnConnect));
        else if (ServerFull) Send(b => b.OnPhotonMaxCccuReached());
        else Send(b => b.OnConnectedToMaster());
        connected = !ConnectionFails && !ServerFull;
        actor++;
        views = 0;
        return true;
    }

    public static bool JoinLobby(TypedLobby lobby) { Send(b => b.OnJoinedLobby()); return true; }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        bool created = !roomCreated;
        roomCreated = true;
        Send(b => { if (created) b.OnCreatedRoom(); b.OnJoinedRoom(); });
        events.Enqueue(() =>
        {
            foreach (var rpc in buffered.Where(r => r.actor != actor).ToArray())
                foreach (var b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetComponent<PhotonView>()?.viewID == rpc.view))
                    b.Call(rpc.method, rpc.args);
        });
        return true;
    }

    public static int AllocateViewID() => actor * 1000 + ++views;

    /// <summary>
    /// No callback follows here; PUN calls OnDisconnectedFromPhoton.
    /// </summary>
    public static void Disconnect() { connected = false; events.Clear(); }
}
