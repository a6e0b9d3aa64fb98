/*
 * Multiplayer through Photon. With ConnectOnStart set, Start connects using the settings, and the
 * callbacks chain on from there: master server, then the default lobby under a random name, then
 * the "Main" room capped at MaxNumberPlayers, then spawning. Spawning creates the locally selected
 * car and points the vehicle camera and dashboard at it. It then sends the car's JSON and view ID
 * to the other players as a buffered RPC, so later joiners build it too. A full server or failed
 * connection shows a warning and loads scene 1.
 */
using UnityEngine;


public class OnlineManager : Photon.PunBehaviour
{
   
   public static OnlineManager Instance;
    public Transform SpawnLocation;
    private byte playerId;
    public bool ConnectOnStart;
    public byte MaxNumberPlayers = 8;

    private const string gameVersion = "eatmorerice";


    void Start () { 
        if(!ConnectOnStart)
            return;
        
        // Instance is set only when connecting on start.
        Instance = this;
        // The version passed combines Application.version with the constant, so only clients with
        // matching values meet.
        PhotonNetwork.ConnectUsingSettings(Application.version + gameVersion);
        Core.Instance.warningmessagebox.PromptMessage("Multiplayer in BETA testing phase,please don't rip my head off if something goes wrong!");
     

    }

     public void LeaveMultiplayer()
    {
        PhotonNetwork.Disconnect();
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
       Core.Instance.warningmessagebox.WarningMessage("Player Disconnected");
    }

    public override void OnConnectedToMaster()
    {
     
       
        // Random.Range with ints excludes the maximum, giving Player1 to Player999; names can
        // repeat.
        PhotonNetwork.playerName = "Player" + Random.Range(1,1000).ToString("F0");
        PhotonNetwork.JoinLobby(TypedLobby.Default);

    }

    public override void OnJoinedLobby()
    {
        print("Joined Lobby");
        // Every player goes to one shared room named Main, created by whoever arrives first.
        PhotonNetwork.JoinOrCreateRoom("Main",new RoomOptions(){MaxPlayers = MaxNumberPlayers},null);
    }


    public override void OnPhotonMaxCccuReached(){
        Core.Instance.warningmessagebox.WarningMessage("Online Gaming is currently full!Please come back later",2);
        PhotonNetwork.Disconnect();
        SceneLoader.Instance.LoadScene(1);

    }

    public override void OnConnectionFail(DisconnectCause cause){
        Core.Instance.warningmessagebox.WarningMessage("Failed to connect...returning to garage",4);
       
        SceneLoader.Instance.LoadScene(1);
    }

    public override void OnCreatedRoom()
    {
        print("Room Created");
    }

    public override void OnJoinedRoom()
    {
        print("Joined Room");
        SpawnMyPlayer();
    }

     void SpawnMyPlayer()
    {
 
       // The view ID is allocated here so the same number can go to both the local car and the
       // RPC.
       int viewid = PhotonNetwork.AllocateViewID();
        print("ID allocated" + viewid);

        var PlayerCar = Core.Instance.InstantiateCarOnNetwork(Data.GameSave.CarsOwn[Garage.CarSelected],SpawnLocation);
        Core.Instance.CameraControl.vehicleCamercaController.target = PlayerCar.transform;
        Core.Instance.CameraControl.vehicleCamercaController.enabled = true;
        Core.Instance.CameraControl.enabled =false;

        var carView = PlayerCar.GetComponent<PhotonView>();
        carView.viewID = viewid; 
        if (carView.isMine)
        {
            // The dashboard is bound only when this client owns the view.
            Core.Instance.CarControlUI.CarControl = PlayerCar.GetComponent<ralrito.KarController>();
            Core.Instance.CarControlUI.gameObject.SetActive(true);
        }
        Core.Instance.CameraControl.camtype = CamControl.Camtype.RaceView;


        string carString = JsonUtility.ToJson(Data.GameSave.CarsOwn[Garage.CarSelected]);
        // OthersBuffered skips the local client and keeps the call for players who join later.
        photonView.RPC("SpawnCar",PhotonTargets.OthersBuffered,carString,viewid);

        

    }

    [PunRPC]
    void SpawnCar(string carstring,int id)
    {
     
        Cars NetworkCar = JsonUtility.FromJson<Cars>(carstring);
        // The received car is merged before it is spawned at the shared spawn location.
        Core.Instance.MergeNetworkCar(NetworkCar);

        var SpawnedCar = Core.Instance.InstantiateCarOnNetwork(NetworkCar,SpawnLocation);
        PhotonView nView = SpawnedCar.GetComponent<PhotonView>();
        // Giving the remote copy the sender's view ID links it to the owner's PhotonView.
        nView.viewID = id;
        print("testing rpc");
        
      
    }




}
