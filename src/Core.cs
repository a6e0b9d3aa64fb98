/*
 * Core is the hub the garage and shop scripts call. Awake sets the static Instance, then either
 * starts a new save or reads GameSave.json from persistentDataPath into Data.GameSave and relinks
 * each owned car's Model by name from the catalogue. Selling and adding decals change
 * Data.GameSave and then rewrite the whole file. Button lists are pools of template clones that
 * are hidden, grown as needed but never shrunk, and filled in order. It also spawns car clones at
 * spawn points and renders part previews through a camera.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Core : MonoBehaviour
{
    public enum GameMode { Garage, Unmount }

    public static Core Instance;
    /// <summary>
    /// False makes the next Awake start a new save and then set this back to true.
    /// </summary>
    public static bool LoadGameOnStart = true;
    public static Vector3[] RenderViews = { new Vector3(4, 2, 4) };

    public GameObject CarShopUI;
    public CarShops carshop;
    public CarMenu carMenu;
    public Garage garage;
    public Transform[] GarageCarSpawn;
    public int GarageSelected;
    public Transform[] UsedCarSpawn;
    public int UsedSpawnSelected;
    public Transform CarPartsPreview;
    public Camera RenderCamera;
    public WarningMessagebox warningmessagebox;
    public CamControl CameraControl;
    public CarControlUI CarControlUI;
    public GameMode gamemode;
    public int ChosenColor;
    GameObject ShownCar;

    static string SavePath => Path.Combine(Application.persistentDataPath, "GameSave.json");

    void Awake()
    {
        Instance = this;
        if (!LoadGameOnStart)
        {
            Data.GameSave = JsonUtility.FromJson<Data>("{}");
            LoadGameOnStart = true;
            SaveGame();
        }
        else if (CheckForGameSave())
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(SavePath), Data.GameSave);
            // Needs carshop.CarList set before Awake; a saved name missing from the catalogue
            // makes First throw.
            Data.GameSave.CarsOwn.ForEach(MergeNetworkCar);
        }
    }

    public static bool CheckForGameSave() => File.Exists(SavePath);

    public static void SaveGame() => File.WriteAllText(SavePath, JsonUtility.ToJson(Data.GameSave));

    /// <summary>
    /// Resale is 70%: 900 gives 630 and 4000 gives 2800.
    /// </summary>
    public static float CalculateCarPrice(Cars car) => car.CarPrice * 0.7f;

    public static void ButtonPoolInit(GameObject button, List<GameObject> pool, Transform content, int count) => GrowPool(count, content, button, pool);

    /// <summary>
    /// A count of zero or less adds nothing, which is how callers grow the pool only when it is
    /// short.
    /// </summary>
    public static void GrowPool(int count, Transform content, GameObject button, List<GameObject> pool)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject newButton = Instantiate(button);
            newButton.transform.SetParent(content);
            newButton.SetActive(false);
            pool.Add(newButton);
        }
    }

    public static void ReturnPool(List<GameObject> pool) => pool.ForEach(b => b.SetActive(false));

    public void InstantiateCar(int index, List<Cars> cars, Transform spawn)
    {
        // Only one car is shown at a time; the last one goes first.
        Destroy(ShownCar);
        ShownCar = InstantiateCarOnNetwork(cars[index], spawn);
    }

    public GameObject InstantiateCarOnNetwork(Cars car, Transform spawn)
    {
        GameObject model = Instantiate(car.Model);
        model.transform.position = spawn.position;
        model.transform.rotation = spawn.rotation;
        return model;
    }

    public void MergeNetworkCar(Cars car) => car.Model = carshop.CarList.Cars.First(c => c.CarName == car.CarName).Model;

    public void CarMenu()
    {
        carMenu.gameObject.SetActive(true);
        carMenu.ResetCarmenuPosition();
    }

    public void SetCarMenu(Cars car)
    {
        bool shop = CarShopUI.activeSelf;
        // The shop shows the buy price and the garage the resale price, e.g. the V8 Coupe as
        // $4,000 or $2,800.
        carMenu.InfoText.text = car.CarName + "\n" + (shop ? car.CarPrice : CalculateCarPrice(car)).ToString("C0");
        carMenu.ButtonName.text = shop ? "Buy" : "Sell";
    }

    public void SellCar(int index)
    {
        // Money is credited before the car is removed, while the index still points at it.
        Data.GameSave.Money += CalculateCarPrice(Data.GameSave.CarsOwn[index]);
        Data.GameSave.CarsOwn.RemoveAt(index);
        carMenu.gameObject.SetActive(false);
        garage.CarsUpdate();
        SaveGame();
    }

    public void AddDecal(int index)
    {
        // Goes to the owned car at Garage.CarSelected; repeats are kept.
        Data.GameSave.CarsOwn[Garage.CarSelected].Decals.Add(index);
        SaveGame();
    }

    public void PartsButtonsUpdate(int type, GameObject button, List<GameObject> buttons, Transform content, Dropdown dropdown,
        List<EngineParts> engine, List<TransmissionParts> transmission, List<DriveParts> drive, List<BodyParts> body)
    {
        // Type 0 is engine, 1 transmission, 2 drive and any other value body.
        var parts = (type == 0 ? engine.Select(p => (p.PartsName, p.PartsPrice))
            : type == 1 ? transmission.Select(p => (p.PartsName, p.PartsPrice))
            : type == 2 ? drive.Select(p => (p.PartsName, p.PartsPrice))
            : body.Select(p => (p.PartsName, p.PartsPrice))).ToList();
        dropdown.value = type;
        ReturnPool(buttons);
        // One part and no buttons grows the pool by one; one part and three buttons adds none and
        // leaves two hidden.
        GrowPool(parts.Count - buttons.Count, content, button, buttons);
        for (int i = 0; i < parts.Count; i++)
        {
            buttons[i].SetActive(true);
            // The template's first two children must be the name and price Texts.
            buttons[i].transform.GetChild(0).GetComponent<Text>().text = parts[i].PartsName;
            buttons[i].transform.GetChild(1).GetComponent<Text>().text = parts[i].PartsPrice.ToString("C0");
        }
    }

    public RenderTexture RenderPartsImage(Cars car, GameObject part, Vector3 view, Transform preview, Camera camera)
    {
        // Uses the part when there is one, otherwise the whole car model.
        GameObject model = Instantiate(part ? part : car.Model);
        model.transform.position = preview.position;
        camera.transform.position = preview.position + view;
        camera.transform.LookAt(preview);
        // A new texture is made on every call and handed to the caller.
        camera.targetTexture = new RenderTexture(256, 256, 16);
        camera.Render();
        Destroy(model);
        return camera.targetTexture;
    }
}
