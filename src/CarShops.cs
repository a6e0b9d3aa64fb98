/*
 * BuyCar takes the catalogue car at the static carselected index and, if money suffices, charges
 * its price, adds a JSON copy with Model set back by hand, and saves; otherwise it shows a
 * warning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarShops : MonoBehaviour
{
    public static int carselected;
    public bool isUsed;
    public CarList CarList;

    public void BuyCar()
    {
        Cars car = CarList.Cars[carselected];
        if (Data.GameSave.Money < car.CarPrice)
        {
            Core.Instance.warningmessagebox.WarningMessage("Not enough money to buy " + car.CarName + "!");
            return;
        }
        Data.GameSave.Money -= car.CarPrice;
        Cars bought = JsonUtility.FromJson<Cars>(JsonUtility.ToJson(car));
        bought.Model = car.Model;
        Data.GameSave.CarsOwn.Add(bought);
        Core.SaveGame();
    }
}

[Serializable]
public class CarList
{
    public List<Cars> Cars = new List<Cars>();
}
