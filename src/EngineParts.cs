/*
 * Serializable name and price of one engine part, listed by Shop.
 */
using System;

[Serializable]
public class EngineParts
{
    public string PartsName;
    public float PartsPrice;
}
