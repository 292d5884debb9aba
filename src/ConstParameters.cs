/*
 * Holds global tuning values: starting resources and tick length copied into new saves, the map
 * size, and the key count and ground probabilities for map generation.
 */
using UnityEngine;

public static class ConstParameters
{
    public static int START_AMOUNT_GOLD = 500;
    public static int START_AMOUNT_WOOD = 500;
    public static int START_AMOUNT_FOOD = 500;
    public static int START_AMOUNT_CRYSTAL = 500;
    public static int TICK_IN_SECONDS = 10;

    public static int MAP_SIZE = 25;
    public static int PMG_AMOUNT_KEYPOSITIONS = 50;
    public static int PMG_PROB_GRASS = 50;
    public static int PMG_PROB_MUD = 10;
    public static int PMG_PROB_WATER = 30;
    public static int PMG_PROB_DESERT = 10;
    /// <summary>
    /// Computed once at class initialization, 50 + 10 + 30 + 10 = 100 with these values; later
    /// changes to the other fields do not update it.
    /// </summary>
    public static int PMG_PROB_ALL = PMG_PROB_GRASS + PMG_PROB_MUD + PMG_PROB_WATER + PMG_PROB_DESERT;
    
}
