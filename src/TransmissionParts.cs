/*
 * Serializable record for a transmission part: shop details, weight and condition, shift settings,
 * gear ratios, drivetrain layout and a model prefab. PartsType holds only the Transmission value.
 */
using System;
using UnityEngine;

[Serializable]
public class TransmissionParts
{
    public string PartsName;
    public string Description;
    public string EngineModel;
    public string EngineModelName;
    public float PartsPrice;
    public float PartsTier;
    public float Weight;
    public float Health;
    public float Strength;
    /// <summary>
    /// Defaults to 5000 when not set elsewhere; the other numeric fields default to 0.
    /// </summary>
    public float AutoCurrentShift = 5000;
    public float AutoMaxShift;
    public float FinalGear;
    public float[] GearRatios;
    public bool Manual;
    public bool AutoTunable;
    public DriveTrains drivetrain;
    public PartsType partstype;
    public GameObject Model;

    public enum DriveTrains
    {
        FWD,
        RWD,
        AWD,
    }
    public enum PartsType
    {
        Transmission
    }
}
