/*
 * Shop holds the four part lists; picking a type stores it in the static lastindex and has Core
 * fill this shop's button pool from that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public static int lastindex;
    public Core core;
    public GameObject PartsButton;
    public Transform Content;
    public Dropdown dropDownPartType;
    public List<EngineParts> engineParts;
    public List<TransmissionParts> transmissionParts;
    public List<DriveParts> driveParts;
    public List<BodyParts> bodyParts;
    List<GameObject> PartsButtons = new List<GameObject>();

    public void DropDownPartsType(int index)
    {
        lastindex = index;
        core.PartsButtonsUpdate(index, PartsButton, PartsButtons, Content, dropDownPartType, engineParts, transmissionParts, driveParts, bodyParts);
    }
}
