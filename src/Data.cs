/*
 * Serializable save state: owned parts split by type, owned cars and money, which starts at 1000.
 * The private constructor stops other classes using new, so GameSave is the shared instance
 * everything reads and writes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class Data
{
    float[] encrypt;
    public List<EngineParts> engineParts = new List<EngineParts>();
    public List<TransmissionParts> transmissionParts = new List<TransmissionParts>();
    public List<DriveParts> driveParts = new List<DriveParts>();
    public List<BodyParts> bodyParts = new List<BodyParts>();
    public List<Cars> CarsOwn = new List<Cars>();
    public float Money = 1000;
      
    private Data()
    {
    }


    public static Data GameSave = new Data();

}
