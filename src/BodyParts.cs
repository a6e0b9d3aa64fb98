/*
 * Serializable name and price of one body part, listed by Shop.
 */
using System;

[Serializable]
public class BodyParts
{
    public string PartsName;
    public float PartsPrice;
}
