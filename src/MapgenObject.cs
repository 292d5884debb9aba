/*
 * Carries the map name and generator settings; MinimapController.Generate reads the size, the key
 * count and the four ground rates from it.
 */
using UnityEngine;

public class MapgenObject
{
    public string mapName;
    public int sizeOfGameFieldInt;
    public int amountOfFieldsInt;
    public int rateGrassInt;
    public int rateWaterInt;
    public int rateDesertInt;
    public int rateMudInt;

    void Start()
    {
        mapName = string.Empty;
        sizeOfGameFieldInt = -1;
        amountOfFieldsInt = -1;
        rateGrassInt = -1;
        rateWaterInt = -1;
        rateDesertInt = -1;
        rateMudInt = -1;
    }


}
