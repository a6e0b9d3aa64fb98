// The scene list, as the engine would load it: 0 main menu, 1 garage and shops, 2 online city. Objects with no script are placeholders for art.
using System;
using UnityEngine;
using UnityEngine.UI;
using VehicleBehaviour;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// The first Garage or City build creates this and later builds reuse it, because its models
    /// live under the kept Assets object.
    /// </summary>
    static CarList catalogue;
    static GameObject Block, Road, Corner;

    /// <summary>
    /// 0 builds the menu, 1 the garage, and any other number the city.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0) MainMenu();
        else if (scene == 1) Garage();
        else City();
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// During a scene build the new script is not woken yet; SceneManager.Load wakes the active
    /// roots after Build returns, so fields set here are in place before Awake.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, Component parent, string text = "")
    {
        var label = Add<Text>(name, parent.transform);
        label.text = text;
        return label;
    }

    // a button that the scene wires shows its name; the others are wired by their own scripts
    static Button Btn(string name, Transform parent = null, Action click = null)
    {
        var button = Add<Button>(name, parent);
        // An unwired button gets no "Button" label, so its first children are whatever the caller
        // adds, and Program's click finds it by object name.
        if (click == null) return button;
        button.onClick.AddListener(click);
        Label("Button", button, name);
        return button;
    }

    static T With<T>(string name, Transform parent = null) where T : Component, new() => Btn(name, parent).gameObject.AddComponent<T>();

    static WarningMessagebox Warning()
    {
        // Starts inactive at the root; showing a message activates it.
        var box = Add<WarningMessagebox>("Warning", null, false);
        box.Message = Label("Message", box);
        return box;
    }

    /// <summary>
    /// Builds a template under the inactive Assets object, so none of its scripts run; Core clones
    /// Model whenever it spawns a car.
    /// </summary>
    static Cars Car(string name, float price, bool turbo, Transform assets)
    {
        var kar = Add<ralrito.KarController>(name, assets);
        kar.Vehiclecontroller = kar.gameObject.AddComponent<WheelVehicle>();
        kar.isTurbo = turbo;
        kar.blowSound = kar.gameObject.AddComponent<AudioSource>();
        kar.ExhaustFire = kar.gameObject.AddComponent<AudioSource>();
        kar.exhaust = kar.gameObject.AddComponent<ralrito.Exhaust>();
        kar.exhaust.Flame = Obj("Flame", kar.transform, false);
        kar.gameObject.AddComponent<PhotonView>();
        // CarPrice is the buy price; Core.CalculateCarPrice pays 70% of it on a sale.
        return new Cars { CarName = name, CarPrice = price, Model = kar.gameObject };
    }

    static Core MakeCore()
    {
        if (catalogue == null)
        {
            var assets = Obj("Assets", null, false);
            // Kept across loads; without this, the next LoadScene would destroy the templates the
            // static catalogue still points at.
            Object.DontDestroyOnLoad(assets);
            (Block, Road, Corner) = (Obj("Block", assets.transform), Obj("Road", assets.transform), Obj("Corner", assets.transform));
            // Index 0 is the Turbo Hatch at 900 and index 1 the V8 Coupe at 4000;
            // CarShops.carselected and Carnum index this list.
            catalogue = new CarList { Cars = { Car("Turbo Hatch", 900, true, assets.transform), Car("V8 Coupe", 4000, false, assets.transform) } };
        }
        // Each scene gets its own SceneLoader and Core, because loading destroys the previous
        // scene's roots.
        Add<SceneLoader>("SceneLoader");
        var core = Add<Core>("Core");
        core.carshop = core.gameObject.AddComponent<CarShops>();
        (core.carshop.isUsed, core.carshop.CarList, core.warningmessagebox) = (true, catalogue, Warning());
        return core;
    }

    static void MainMenu()
    {
        Add<SceneLoader>("SceneLoader");
        var menu = Add<MainMenu>("MainMenu");
        menu.warningMessage = Warning();
        // Continue starts hidden, while New Game and Quit are always shown.
        menu.ContinueButton = Btn("Continue", null, menu.ContinueGame).gameObject;
        menu.ContinueButton.SetActive(false);
        menu.RequestPermission = Obj("RequestPermission", null, false);
        Btn("New Game", null, menu.StartNewGame);
        Btn("Quit", null, menu.Quit);
    }

    static CarsSelectBttn CarButton(Core core, Transform parent, bool garageMode, string name = "", string price = "")
    {
        var button = With<CarsSelectBttn>("CarButton", parent);
        (button.core, button.CarMenu, button.GarageMode) = (core, core.carMenu.gameObject, garageMode);
        (button.Carname, button.CarPrice) = (Label("Carname", button, name), Label("CarPrice", button, price));
        button.ButtnImag = Add<RawImage>("Image", button.transform);
        return button;
    }

    static void Garage()
    {
        var core = MakeCore();
        // Assigned before any CarButton is made, because CarButton reads core.carMenu.gameObject.
        var menu = core.carMenu = Add<CarMenu>("CarMenu", null, false);
        (menu.core, menu.carMenu, menu.InfoText) = (core, menu.gameObject, Label("CarInfo", menu));
        menu.BuySellButton = Btn("BuySell", menu.transform);
        (menu.ButtonName, menu.Exit) = (Label("ButtonName", menu.BuySellButton), Btn("Exit", menu.transform));
        menu.Scrollview = Add<ScrollRect>("CarMenuScroll", menu.transform);
        (core.GarageCarSpawn, core.UsedCarSpawn) = (new[] { Obj("GarageSpawn").transform }, new[] { Obj("UsedCarSpawn").transform });
        (core.CarPartsPreview, core.RenderCamera) = (Obj("PartsPreview").transform, Add<Camera>("RenderCamera"));

        var garage = core.garage = core.gameObject.AddComponent<Garage>();
        var panel = Obj("GaragePanel").transform;
        (garage.core, garage.CarSelectContent, garage.GarageContent) = (core, Obj("CarList", panel).transform, Obj("PartsList", panel).transform);
        (garage.dropDownPartType, garage.UnMountButton) = (Add<Dropdown>("PartsType", panel), Btn("UnMount", panel, garage.UnMountPartmode));
        garage.UnMountButton.gameObject.AddComponent<Image>();
        (garage.CarsSelectBttn, garage.PartsButton) = (CarButton(core, null, true).gameObject, Btn("PartButton").gameObject);
        garage.CarsSelectBttn.SetActive(false);
        garage.PartsButton.SetActive(false);
        // PartButton has no click, so PartName is child 0 and PartPrice child 1, the order
        // Core.PartsButtonsUpdate writes to.
        Label("PartName", garage.PartsButton.transform);
        Label("PartPrice", garage.PartsButton.transform);
        var colours = new[] { "Red", "Blue", "Black" };
        // ColorIndex follows this array: 0 Red, 1 Blue, 2 Black.
        for (int i = 0; i < colours.Length; i++)
        {
            var colour = With<ColorButton>(colours[i], panel);
            (colour.core, colour.ColorIndex) = (core, i);
        }
        var decals = new[] { "Flames", "Stripes" };
        for (int i = 0; i < decals.Length; i++)
        {
            // Every decal button is named "Decal", so a click picks one by its label text:
            // DecalIndex 0 is Flames, 1 is Stripes.
            var decal = With<DecalButton>("Decal", panel);
            (decal.core, decal.DecalIndex, decal.DecalName) = (core, i, Label("DecalName", decal, decals[i]));
        }
        var info = Add<PartsInfo>("PartsInfo", panel);
        info.ExitButton = Btn("Close", info.transform);

        // This panel is Core.CarShopUI; Core.SetCarMenu shows Buy while it is active and Sell
        // otherwise.
        var used = core.CarShopUI = Obj("UsedCars", null, false);
        for (int i = 0; i < catalogue.Cars.Count; i++)
            CarButton(core, used.transform, false, catalogue.Cars[i].CarName, catalogue.Cars[i].CarPrice.ToString("C0")).Carnum = i;

        var partsShop = Add<PartsShopUI>("PartsShop", null, false);
        var shop = partsShop.shop = partsShop.gameObject.AddComponent<Shop>();
        (partsShop.scrollRect, shop.core, shop.PartsButton) = (partsShop.gameObject.AddComponent<ScrollRect>(), core, garage.PartsButton);
        (shop.Content, shop.dropDownPartType) = (Obj("ShopList", partsShop.transform).transform, Add<Dropdown>("ShopPartsType", partsShop.transform));
        // One part for each type, which Core.PartsButtonsUpdate numbers engine 0, transmission 1,
        // drive 2, body 3.
        shop.engineParts = new() { new() { PartsName = "Cold Air Intake", PartsPrice = 250 } };
        shop.transmissionParts = new() { new() { PartsName = "Close Ratio Gearbox", PartsPrice = 1200 } };
        shop.driveParts = new() { new() { PartsName = "Limited Slip Diff", PartsPrice = 700 } };
        shop.bodyParts = new() { new() { PartsName = "Carbon Hood", PartsPrice = 600 } };

        // Only the garage panel starts active.
        var panels = new[] { panel.gameObject, used, partsShop.gameObject };
        void Show(GameObject shown) { foreach (var p in panels) p.SetActive(p == shown); }
        // Opening the garage also refreshes its car list.
        Btn("Garage", null, () => { Show(panel.gameObject); garage.CarsUpdate(); });
        Btn("Used Cars", null, () => Show(used));
        Btn("Parts Shop", null, () => Show(partsShop.gameObject));
    }

    static void City()
    {
        // The city gets its own Core, so Awake loads the save here too.
        var core = MakeCore();
        var online = Add<OnlineManager>("Online");
        (online.ConnectOnStart, online.SpawnLocation) = (true, Obj("SpawnLocation").transform);
        // Fixed view ID 1, so a buffered RPC sent to view 1 reaches this object.
        online.gameObject.AddComponent<PhotonView>().viewID = 1;
        var camera = Add<Camera>("Camera");
        var control = core.CameraControl = camera.gameObject.AddComponent<CamControl>();
        control.vehicleCamercaController = camera.gameObject.AddComponent<VehicleCameraController>();
        // Disabled, so its Update, which follows target, does not run while target is unset.
        control.vehicleCamercaController.enabled = false;
        var icon = Add<IconLookAt>("Icon");
        (icon.Camera, icon.transform.position) = (camera.transform, new Vector3(0, 5, 50));
        var city = Add<ProceduralCity>("City");
        (city.BuildAtRuntime, city.CityBlocks, city.StreetRoads) = (true, new[] { Block }, new[] { Road, Corner });

        var hud = core.CarControlUI = Add<CarControlUI>("HUD", null, false);
        (hud.RPMNeedle, hud.BoostNeedle) = (Obj("RPMNeedle", hud.transform).transform, Obj("BoostNeedle", hud.transform).transform);
        (hud.RPMDigit, hud.GearDigit, hud.Speed) = (Label("RPM", hud), Label("Gear", hud), Label("Speed", hud));
        hud.BoostGuage = Obj("BoostGauge", hud.transform);
        // MaxPsi sits inside the boost gauge, so hiding the gauge hides it too.
        hud.MaxPsi = Label("MaxPsi", hud.BoostGuage.transform);
    }
}
