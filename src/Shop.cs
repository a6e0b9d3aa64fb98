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
    public List<EngineParts> engineParts = new List<EngineParts>();
    public List<TransmissionParts> transmissionParts = new List<TransmissionParts>();
    public List<DriveParts> driveParts = new List<DriveParts>();
    public List<BodyParts> bodyParts = new List<BodyParts>();
    List<GameObject> PartsButtons = new List<GameObject>();

    public void DropDownPartsType(int index)
    {
        lastindex = index;
        core.PartsButtonsUpdate(index, PartsButton, PartsButtons, Content, dropDownPartType, engineParts, transmissionParts, driveParts, bodyParts);
    }
}
