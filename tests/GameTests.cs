/*
 * Runs the game end to end by passing text commands such as call, click, press, release and wait
 * to Program.Run. The tests then check scene objects, UI texts, warning messages and the JSON save
 * file on disk. The constructor resets shared static state before each test and then calls
 * Program.Start. Because that state is static, parallel test runs are turned off at assembly
 * level. Drive is the common setup: it starts a new game, buys a car, loads scene 2 and returns
 * the player's KarController.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using ralrito;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test, and the new
    /// temporary directory keeps one test's GameSave.json out of the next.
    /// </summary>
    public GameTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.platform = RuntimePlatform.LinuxPlayer;
        // By default connecting works and the server has room, but sign-in fails and permission is
        // not granted; tests change these only where they need to.
        PhotonNetwork.ConnectionFails = PhotonNetwork.ServerFull = PlayGamesPlatform.SignInSucceeds = AndroidPermissionsManager.Granted = false;
        Program.Start();
    }

    static void Run(params string[] lines) { foreach (var line in lines) Program.Run(line); }
    /// <summary>
    /// Returns null when no object of type T exists, so Assert.Null can show that a menu or message
    /// has closed.
    /// </summary>
    static T Find<T>() => Object.FindObjectsOfType<T>().FirstOrDefault();
    /// <summary>
    /// Collects the texts of every Text whose GameObject has the given name, so a test can check a
    /// row or count entries.
    /// </summary>
    static string[] Texts(string name) => Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == name).Select(t => t.text).ToArray();
    static string Message => Find<WarningMessagebox>()?.Message.text;
    static string Save => File.ReadAllText(Application.persistentDataPath + "/GameSave.json");

    /// <summary>
    /// Money is set after choosing the car but before Buy, so the purchase depends only on this
    /// value; the default 1000 covers the $900 Turbo Hatch and leaves 100.
    /// </summary>
    static KarController Drive(string car = "Turbo Hatch", float money = 1000)
    {
        Run("call SceneLoader.LoadScene 0", "call MainMenu.StartNewGame", "click Used Cars", "click " + car);
        Data.GameSave.Money = money;
        Run("click Buy", "call SceneLoader.LoadScene 2", "wait 0.1");
        return Find<CarControlUI>().CarControl;
    }

    [Fact]
    public void NewGameContinueAndQuit()
    {
        // No game has been started yet, so the Continue button must stay hidden.
        Run("call MainMenu.ContinueGame");
        Assert.False(Find<MainMenu>().ContinueButton.activeSelf);
        Drive();
        Run("call SceneLoader.LoadScene 0");
        // Money is overwritten with 5, but the later assertion of 100 (1000 minus 900) shows that
        // Continue reloads the saved value.
        Data.GameSave.Money = 5;
        Run("click Continue", "click Garage", "click Turbo Hatch");
        Assert.Equal(100, Data.GameSave.Money);
        Assert.NotNull(Find<KarController>());
        Run("call SceneLoader.LoadScene 0", "click New Game");
        // New Game resets the game to 1000 money and no cars, and writes that state to the save
        // file.
        Assert.Equal((1000f, 0), (Data.GameSave.Money, Data.GameSave.CarsOwn.Count));
        Assert.Contains("\"Money\":1000", Save);
        Run("call SceneLoader.LoadScene 0", "click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AndroidPermissionAndSignIn()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidPermissionsManager.UserGrants = false;
        Run("call SceneLoader.LoadScene 0");
        // Sign-in fails by default, so its message comes first; after one wait the permission
        // request replaces it.
        Assert.StartsWith("Failed to sign in", Message);
        Run("wait 0");
        Assert.True(Find<MainMenu>().RequestPermission.activeSelf);
        Assert.StartsWith("Please allow", Message);
        (AndroidPermissionsManager.UserGrants, PlayGamesPlatform.SignInSucceeds) = (true, true);
        Run("call MainMenu.StartNewGame", "call SceneLoader.LoadScene 0");
        Assert.Equal("You've signed in!", Message);
        Run("wait 0");
        Assert.True(Find<MainMenu>().ContinueButton.activeSelf && !Find<MainMenu>().RequestPermission.activeSelf);
        Run("call SceneLoader.LoadScene 0");
        // When already signed in, the message is green, and by 2.1 seconds it has gone.
        Assert.Equal(("Great!,you are already signed in!", Color.green), (Message, Find<WarningMessagebox>().Message.color));
        Run("wait 2.1");
        Assert.Null(Message);
    }

    [Fact]
    public void CarShopAndGarageBuyChooseAndSell()
    {
        Run("call MainMenu.StartNewGame", "click Used Cars", "click V8 Coupe", "click Buy");
        Assert.Equal("Not enough money to buy V8 Coupe!", Message);
        Run("click Turbo Hatch");
        Assert.Equal(("Turbo Hatch\n$900", "Buy"), (Texts("CarInfo")[0], Texts("ButtonName")[0]));
        Data.GameSave.Money = 2700;
        Run("click Buy", "click Turbo Hatch", "click Buy", "click Turbo Hatch", "click Buy", "click Garage");
        // Three Turbo Hatches at $900 use the whole 2700; each one is listed in the garage at
        // $630, which is 70% of its price.
        Assert.Equal(new[] { "$630", "$630", "$630" }, Texts("CarPrice"));
        Assert.NotNull(Find<CarsSelectBttn>().ButtnImag.texture);
        Run("click Turbo Hatch", "click Turbo Hatch", "click Sell");
        Assert.Single(Object.FindObjectsOfType<KarController>());
        // Selling one car credits $630 to the empty balance and leaves two cars listed.
        Assert.Equal((630f, 2), (Data.GameSave.Money, Texts("Carname").Length));
        Assert.Contains("\"Money\":630", Save);
    }

    [Fact]
    public void PartsModesPaintDecalsAndClosing()
    {
        Drive();
        Run("call SceneLoader.LoadScene 1");
        // Adds a part straight to the save so that the garage list for parts type 2 shows it.
        Data.GameSave.driveParts.Add(new DriveParts { PartsName = "Turbo Diff" });
        Run("click Garage", "call Garage.SelectPartsType 2");
        Assert.Equal(new[] { "Turbo Diff" }, Texts("PartName"));
        Run("click Parts Shop", "call Shop.DropDownPartsType 3", "click Garage", "click Parts Shop");
        Assert.Equal(new[] { "Carbon Hood" }, Texts("PartName"));
        Run("click Garage", "click UnMount");
        // Unmount mode tints its button red, and DeactivateUnmount turns it back to white.
        Assert.Equal((Core.GameMode.Unmount, Color.red), (Core.Instance.gamemode, Find<Garage>().UnMountButton.GetComponent<Image>().color));
        Run("call Garage.DeactivateUnmount");
        Assert.Equal(Color.white, Find<Garage>().UnMountButton.GetComponent<Image>().color);
        Run("click Blue", "click Turbo Hatch", "click Stripes", "click Exit", "click Close");
        // Blue is colour index 1; Stripes is saved as decal 1; Exit and then Close leave neither
        // the car menu nor the parts info open.
        Assert.Equal(1, Core.Instance.ChosenColor);
        Assert.Contains("\"Decals\":[1]", Save);
        Assert.Null(Find<CarMenu>() ?? (object)Find<PartsInfo>());
    }

    [Fact]
    public void OnlineSpawnsMyCarForLaterPlayers()
    {
        var mine = Drive().GetComponent<PhotonView>();
        var camera = Core.Instance.CameraControl;
        // The player's own car is locally owned and is the vehicle camera's target, with race view
        // and the camera component disabled.
        Assert.True(mine.isMine && camera.vehicleCamercaController.target == mine.transform && !camera.enabled && camera.camtype == CamControl.Camtype.RaceView);
        Run("call OnlineManager.OnPhotonPlayerDisconnected");
        Assert.Equal("Player Disconnected", Message);
        Run("call OnlineManager.LeaveMultiplayer", "call SceneLoader.LoadScene 2", "wait 0.1");
        // After leaving and reloading, a view with the same ID exists but is not locally owned.
        Assert.Contains(Object.FindObjectsOfType<PhotonView>(), v => v.viewID == mine.viewID && !v.isMine);
        PhotonNetwork.ConnectionFails = true;
        Run("call SceneLoader.LoadScene 2", "wait 0");
        Assert.StartsWith("Failed to connect", Message);
        PhotonNetwork.ServerFull = true;
        Run("call SceneLoader.LoadScene 2", "wait 0");
        // With the server full, the client ends up disconnected, and one frame later the garage is
        // shown.
        Assert.False(PhotonNetwork.connected);
        Run("wait 0");
        Assert.NotNull(Find<Garage>());
    }

    [Fact]
    public void DrivingGaugesShiftingReverseAndBlowOff()
    {
        var car = Drive();
        Assert.Equal("15", Texts("MaxPsi")[0]);
        Run("press Q", "wait 0.5", "release Q", "press E", "release E", "press E", "release E");
        Assert.Equal("1", Texts("Gear")[0]);
        for (int i = 0; i < 6; i++) Run("call CarControlUI.Shift 1");
        Assert.Equal(4, car.CurrentGear);
        for (int i = 0; i < 4; i++) Run("call CarControlUI.Shift 0");
        Run("press UpArrow", "press LeftArrow", "wait 3", "release UpArrow", "release LeftArrow");
        Assert.True(car.blowSound.isPlaying && car.ExhaustFire.isPlaying && car.exhaust.Flame.activeSelf);
        // Holding throttle with left steer for 3 seconds moves the car beyond z 5, and the boost
        // release starts the blow-off sound and the exhaust fire.
        Assert.True(car.transform.position.z > 5 && car.transform.eulerAngles.y < 0);
        Assert.Matches("^[1-9][0-9]MPH$", Texts("Speed")[0]);
        Run("press DownArrow", "wait 6", "release DownArrow");
        Assert.True(Texts("Gear")[0] == "R" && car.SpeedMPH < -1);
        Run("call CarControlUI.Steer 1", "call CarControlUI.HandBrake 1", "call CarControlUI.ResetCar");
        // ResetCar moves the car back to its start at z 0, while the steer and handbrake inputs
        // keep their values.
        Assert.True(car.Vehiclecontroller.steerInput > 0 && car.Vehiclecontroller.handbrakeInput == 1 && car.transform.position.z == 0);
        Drive("V8 Coupe", 9000);
        // The V8 Coupe, bought with 9000, has no boost gauge.
        Assert.False(Find<CarControlUI>().BoostGuage.activeSelf);
    }

    [Fact]
    public void CityBlocksRoadsAndIcons()
    {
        Drive();
        var city = Find<ProceduralCity>();
        var block = city.transform.GetChild(23);
        Assert.Equal(("Block(Clone)23", 1400f, 2100f, true), (block.gameObject.name, block.position.x, block.position.z, block.gameObject.isStatic));
        city.CreateCity();
        // A rebuild gives 221 children with Roads at index 100; with only one StreetRoads entry
        // the count falls to 100.
        Assert.Equal(("Roads", 221), (city.transform.GetChild(100).gameObject.name, city.transform.childCount));
        city.StreetRoads = city.StreetRoads[..1];
        city.CreateCity();
        Assert.Equal(100, city.transform.childCount);
        city.DestroyCity();
        Assert.Equal(0, city.transform.childCount);
        Assert.True(Find<IconLookAt>().transform.eulerAngles.y == 180);
    }
}
