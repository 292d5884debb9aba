/*
 * Serializable record of one savegame: its name, the map cells, a time value and the four resource
 * amounts.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class Save
{
    public string saveGameName;
    public GameFieldObject[,] gameField;

    public int time;

    public int amountGold;
    public int amountWood;
    public int amountFood;
    public int amountCrystal;
}
