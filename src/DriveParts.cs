/*
 * Serializable name and price of one drive part, listed by Shop.
 */
using System;

[Serializable]
public class DriveParts
{
    public string PartsName;
    public float PartsPrice;
}
