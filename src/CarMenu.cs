/*
 * Car info panel whose one button buys the car when core.CarShopUI is active and otherwise sells
 * Garage.CarSelected from the garage; Exit hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarMenu : MonoBehaviour {

    public Text ButtonName;
    public Text InfoText;
    public Button BuySellButton;
    public Transform InfoContentBox;
    public ScrollRect Scrollview;
    public Button Exit;
    public GameObject carMenu;


    public Core core;

    // Use this for initialization
    void Start () {
        BuySellButton.onClick.AddListener(BuySell);
        Exit.onClick.AddListener(ExitMenu);
	}

    public void ResetCarmenuPosition()
    {
     
        Debug.Log("Carmenu positions" + Scrollview.verticalNormalizedPosition);
        // A vertical normalized position of 1 is the top of the scroll view.
        Scrollview.verticalNormalizedPosition = 1;
    }

    void BuySell()
    {
        
        // for carshops
        if (core.CarShopUI.activeSelf)
        {
            // After a purchase the panel is hidden; a sale leaves it open.
            core.carshop.BuyCar();
            carMenu.SetActive(false);
        }
        else // for garage
        {
            core.SellCar(Garage.CarSelected);
        }
           
    }
    void ExitMenu()
    {
        this.gameObject.SetActive(false);
    }
}
