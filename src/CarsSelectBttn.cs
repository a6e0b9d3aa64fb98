/*
 * List button holding a car index in Carnum. In garage mode a click sets Garage.CarSelected,
 * spawns that owned car at the selected garage spawn point and fills the car menu. Otherwise it
 * does the same from the used-car list, but only when core.carshop.isUsed is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsSelectBttn : MonoBehaviour {

    public Text Carname;
    public Text CarPrice;
    public GameObject CarMenu;
     public RawImage ButtnImag;
    public Core core;

    public int Carnum;

    public bool GarageMode = true;

    private Button carselectbutton;
   


    void Start () {
        carselectbutton = GetComponent<Button>();
        carselectbutton.onClick.AddListener(Oncall);
    }

    void Oncall()
    {
        // Assets no longer referenced are unloaded before another car is instantiated.
        Resources.UnloadUnusedAssets();

        if (GarageMode)
        {

            Garage.CarSelected = Carnum;
            core.InstantiateCar(Garage.CarSelected, Data.GameSave.CarsOwn, core.GarageCarSpawn[core.GarageSelected]);
            core.CarMenu();
            core.SetCarMenu(Data.GameSave.CarsOwn[Garage.CarSelected]);
        }
        else if (core.carshop.isUsed)
        {

            CarShops.carselected = Carnum;
            core.InstantiateCar(CarShops.carselected, core.carshop.CarList.Cars, core.UsedCarSpawn[core.UsedSpawnSelected]);
            core.CarMenu();
            core.SetCarMenu(core.carshop.CarList.Cars[CarShops.carselected]);
        }
    }
}
