 /*
  * Garage screen logic. It pools parts buttons and car-select buttons under their content
  * transforms and toggles unmount mode through core.gamemode and the button colour. It fills the
  * parts list for the dropdown type through core.PartsButtonsUpdate, and rebuilds the car list
  * from Data.GameSave.CarsOwn with rendered thumbnails and prices.
  */
 using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Garage : MonoBehaviour {
    public GameObject UIgarage;
    public GameObject UIshop;
    public GameObject UIusedcars;
    public GameObject UInewcars;
    public Button UnMountButton;
    public Core core;
    public GameObject Test;
    public GameObject PartsButton;
    public GameObject CarsSelectBttn;
    public GameObject CarsImgRenderer;
    public Transform CarSelectContent;
    public Transform GarageContent;
    
    public Dropdown dropDownPartType;
    bool Unmount;
    /// <summary>
    /// Static index into Data.GameSave.CarsOwn, also read by CarsSelectBttn, CarMenu and
    /// OnlineManager.
    /// </summary>
    public static int CarSelected;
    string[] DrivePivots = { "FL", "RL", "FR", "RR" };
    List<GameObject> CarsImgRenderers = new List<GameObject>();
    List<GameObject> CarsSelectBttns = new List<GameObject>();
    List<RenderTexture> RenderTextures = new List<RenderTexture>();
    List<GameObject> PartsButtons = new List<GameObject>();
    /// <summary>
    /// Starting size of each button pool.
    /// </summary>
    int buttonsneeded = 2;



    void Start () {
        Core.ButtonPoolInit(PartsButton,PartsButtons, GarageContent, buttonsneeded);
        Core.ButtonPoolInit(CarsSelectBttn, CarsSelectBttns, CarSelectContent, buttonsneeded);
    }

    public void UnMountPartmode()
    {
        Image img = UnMountButton.GetComponent<Image>();
        // Each call flips the mode; a red button means unmounting is on.
        Unmount = !Unmount;
        if (Unmount)
        {
            img.color = Color.red;
            core.gamemode = Core.GameMode.Unmount;
        }
        else
        {
            core.gamemode = Core.GameMode.Garage;
            img.color = Color.white;
        }
           
    }

    public void DeactivateUnmount()
    {
        // Sets Garage mode and a white button whatever the current state.
        Image img = UnMountButton.GetComponent<Image>();
       
            core.gamemode = Core.GameMode.Garage;
            img.color = Color.white;
       
    }

    public void SelectPartsType(int DropDownIndex)
    {

        core.PartsButtonsUpdate(DropDownIndex, PartsButton, PartsButtons,GarageContent ,dropDownPartType, Data.GameSave.engineParts, Data.GameSave.transmissionParts, Data.GameSave.driveParts, Data.GameSave.bodyParts);
    }

   

    public void CarsUpdate()
    {
        Resources.UnloadUnusedAssets();

        Core.ReturnPool(CarsSelectBttns);

        // The pool grows by the shortfall, e.g. 5 owned cars and 2 buttons grow it by 3.
        Core.GrowPool(Data.GameSave.CarsOwn.Count - CarsSelectBttns.Count,CarSelectContent,CarsSelectBttn,CarsSelectBttns);

        // Only the first CarsOwn.Count buttons are activated and filled.
        for (int i = 0;i< Data.GameSave.CarsOwn.Count; i++)
            {
            var carsbttn = CarsSelectBttns[i].GetComponent<CarsSelectBttn>();

            CarsSelectBttns[i].SetActive(true);
            // A thumbnail is rendered for every car on each refresh, using the first render view.
            carsbttn.ButtnImag.texture = core.RenderPartsImage(Data.GameSave.CarsOwn[i], null,
                                  Core.RenderViews[0], core.CarPartsPreview, core.RenderCamera);
            carsbttn.Carname.text = Data.GameSave.CarsOwn[i].CarName;
            // C0 formats the price as currency with no decimals in the current culture.
            carsbttn.CarPrice.text = Core.CalculateCarPrice(Data.GameSave.CarsOwn[i]).ToString("C0");
            // Carnum ties the button to index i, so the list must be refreshed whenever CarsOwn
            // changes order or length.
            carsbttn.Carnum = i;
            }
        
    }
}
