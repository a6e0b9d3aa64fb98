using System.IO;
using System.Linq;
using GooglePlayGames;
using ralrito;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the example at the main menu, saving in a folder of its own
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
    protected static string Message => Find<WarningMessagebox>()?.Message.text;
    protected static string Save => File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameSave.json"));
    protected static void BuyHatch() => Run("call MainMenu.StartNewGame", "click Used Cars", "click Turbo Hatch", "click Buy");
}

public class MenuTests : Play
{
    [Fact]
    public void NewGameStartsTheGarageWithAFreshSave()
    {
        Data.GameSave.Money = 5;
        Run("call MainMenu.ContinueGame");
        Assert.False(Find<MainMenu>().ContinueButton.activeSelf);
        Run("click New Game");
        Assert.NotNull(Find<Garage>());
        Assert.Equal(1000, Data.GameSave.Money);
        Assert.Empty(Data.GameSave.CarsOwn);
        Assert.Contains("\"Money\":1000", Save);
    }

    [Fact]
    public void ContinueLoadsTheSavedGameAndQuitEnds()
    {
        BuyHatch();
        Run("call SceneLoader.LoadScene 0");
        Data.GameSave.CarsOwn.Clear();
        Run("click Continue", "click Garage", "click Turbo Hatch");
        Assert.Equal(100, Data.GameSave.Money);
        Assert.Equal(Find<CarShops>().CarList.Cars[0].Model, Data.GameSave.CarsOwn[0].Model);
        Assert.NotNull(Find<KarController>());
        Run("call SceneLoader.LoadScene 0", "click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AndroidAsksForStorageBeforeContinue()
    {
        BuyHatch();
        Application.platform = RuntimePlatform.Android;
        PlayGamesPlatform.Instance.localUser.authenticated = true;
        AndroidPermissionsManager.UserGrants = false;
        Run("call SceneLoader.LoadScene 0", "wait 0.1");
        Assert.True(Find<MainMenu>().RequestPermission.activeSelf);
        Assert.Equal("Please allow Read and Write Permisson to Save/Load Game", Message);
        AndroidPermissionsManager.UserGrants = true;
        Run("call SceneLoader.LoadScene 0", "wait 0.1");
        Assert.False(Find<MainMenu>().RequestPermission.activeSelf);
        Assert.True(Find<MainMenu>().ContinueButton.activeSelf);
    }

    [Fact]
    public void SignInAnswersWithAMessageThatHides()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidPermissionsManager.Granted = true;
        Run("call SceneLoader.LoadScene 0");
        Assert.StartsWith("Failed to sign in", Message);
        Assert.Equal(Color.red, Find<WarningMessagebox>().Message.color);
        PlayGamesPlatform.SignInSucceeds = true;
        Run("call SceneLoader.LoadScene 0");
        Assert.Equal("You've signed in!", Message);
        Run("call SceneLoader.LoadScene 0");
        Assert.Equal("Great!,you are already signed in!", Message);
        Assert.Equal(Color.green, Find<WarningMessagebox>().Message.color);
        Run("wait 2.1");
        Assert.Null(Message);
    }
}

public class GarageTests : Play
{
    [Fact]
    public void UsedCarShopSellsOnlyWhatTheMoneyBuys()
    {
        Run("call MainMenu.StartNewGame", "click Used Cars", "click V8 Coupe");
        Assert.Equal(new[] { "Buy" }, Texts("ButtonName"));
        Run("click Buy");
        Assert.Equal("Not enough money to buy V8 Coupe!", Message);
        Assert.Empty(Data.GameSave.CarsOwn);
        Run("click Turbo Hatch");
        Assert.Equal("Turbo Hatch(Clone)", Find<KarController>().gameObject.name);
        Run("click Buy");
        Assert.Equal(100, Data.GameSave.Money);
        Assert.Null(Find<CarMenu>());
        Assert.Contains("Turbo Hatch", Save);
    }

    [Fact]
    public void GarageListsChoosesAndSellsOwnedCars()
    {
        BuyHatch();
        Data.GameSave.Money = 2000;
        Run("click Turbo Hatch", "click Buy", "click Turbo Hatch", "click Buy", "click Garage");
        Assert.Equal(new[] { "$630", "$630", "$630" }, Texts("CarPrice"));
        Assert.NotNull(Find<CarsSelectBttn>().ButtnImag.texture);
        Run("click Turbo Hatch", "click Turbo Hatch");
        Assert.Single(Object.FindObjectsOfType<KarController>());
        Assert.Equal(new[] { "Sell" }, Texts("ButtonName"));
        Run("click Sell");
        Assert.Equal(830, Data.GameSave.Money);
        Assert.Equal(2, Texts("Carname").Length);
        Assert.Null(Find<CarMenu>());
        Assert.Contains("\"Money\":830", Save);
    }

    [Fact]
    public void PartsListsModesPaintAndDecals()
    {
        BuyHatch();
        Data.GameSave.driveParts.Add(new DriveParts { PartsName = "Turbo Diff", PartsPrice = 50 });
        Run("click Garage", "call Garage.SelectPartsType 2");
        Assert.Equal(new[] { "Turbo Diff" }, Texts("PartName"));
        Run("click Parts Shop", "call Shop.DropDownPartsType 3", "click Garage", "click Parts Shop");
        Assert.Equal(new[] { "Carbon Hood" }, Texts("PartName"));
        Run("click Garage", "click UnMount");
        Assert.Equal(Core.GameMode.Unmount, Core.Instance.gamemode);
        Assert.Equal(Color.red, Find<Garage>().UnMountButton.GetComponent<Image>().color);
        Run("click UnMount", "click UnMount", "call Garage.DeactivateUnmount");
        Assert.Equal(Color.white, Find<Garage>().UnMountButton.GetComponent<Image>().color);
        Run("click Blue", "click Turbo Hatch", "click Stripes", "click Exit", "click Close");
        Assert.Equal(1, Core.Instance.ChosenColor);
        Assert.Contains("\"Decals\":[1]", Save);
        Assert.Null(Find<CarMenu>());
        Assert.Null(Find<PartsInfo>());
    }
}
