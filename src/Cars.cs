/*
 * Serializable car record: name, buy price, template model and applied decal indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Cars
{
    public string CarName;
    public float CarPrice;
    public GameObject Model;
    public List<int> Decals = new List<int>();
}
