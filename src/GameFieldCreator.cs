/*
 * Generates a random square map where each tile takes the ground of its nearest randomly placed
 * key position, which produces patches of grass, mud, water and desert. Generate is the only entry
 * point and runs its steps in a fixed order: SetKeyValues stores the settings that every later
 * step reads, then the grid is allocated, key positions and key grounds are drawn, and
 * GenerateInternal fills each cell with a new GameFieldObject carrying its ground and the Empty
 * object.
 */
using System;
using UnityEngine;

public class GameFieldCreator
{
    private GameFieldObject[,] gameFieldObjects;
    private Vector2[] keyPositions;
    private ConstGrounds.Ground[] keyGrounds;

    private int size;
    private int amountKeyPositions;
    private int rateGrass;
    private int rateWater;
    private int rateMud;
    private int rateAll;

    public GameFieldCreator()
    {

    }

    /// <summary>
    /// The desert rate is not stored on its own; it only enters rateAll, so desert gets whatever
    /// share remains after grass, mud and water.
    /// </summary>
    private void SetKeyValues(int size, int amountKeyPositions, int rateGrass, int rateWater, int rateDesert, int rateMud) 
    {
        this.size = size;
        this.amountKeyPositions = amountKeyPositions;
        this.rateGrass = rateGrass;
        this.rateWater = rateWater;
        this.rateMud = rateMud;
        rateAll = rateGrass + rateWater + rateDesert + rateMud;
    }

    private Vector2[] GetKeyPositions() 
    {
        Vector2[] keyPositionArray = new Vector2[amountKeyPositions];

        for (int i = 0; i < amountKeyPositions; i++) 
        {
            // The int overload of Random.Range excludes its maximum, so coordinates fall in 0 to
            // size-1; several keys may land on the same cell.
            keyPositionArray[i] = new Vector2(UnityEngine.Random.Range(0, size), UnityEngine.Random.Range(0, size));
        }

        return keyPositionArray;
    }

    private ConstGrounds.Ground[] GetKeyGrounds() 
    {
        ConstGrounds.Ground[] keyGroundArray = new ConstGrounds.Ground[amountKeyPositions];

        for (int i = 0; i < amountKeyPositions; i++) 
        {

            // Picks a ground by cumulative thresholds in the order grass, mud, water, desert. With
            // rates 50, 10, 30 and 10 the int draw lies in 1..99: below 50 is grass, 50 to 59 mud,
            // 60 to 89 water, and 90 and up desert.
            float randomNr = UnityEngine.Random.Range(1, rateAll);

            if (randomNr < rateGrass)  
            {
                keyGroundArray[i] = ConstGrounds.Ground.Tile_Grass;
            }
            else if (randomNr < (rateGrass + rateMud))
            {
                keyGroundArray[i] = ConstGrounds.Ground.Tile_Mud;
            }
            else if (randomNr < (rateGrass + rateMud + rateWater)) 
            {
                keyGroundArray[i] = ConstGrounds.Ground.Tile_Water;
            }
            else 
            {
                keyGroundArray[i] = ConstGrounds.Ground.Tile_Desert;
            }
        }

        return keyGroundArray;
    }

    private GameFieldObject[,] GetGameFieldObjects() 
    {
        return new GameFieldObject[size, size];
    }

    private ConstGrounds.Ground GetGround(Vector2 posVect) 
    {
        float minDist = float.MaxValue;
        float dist;
        int keyPosition = -1;

        // Keeps the closest key by Euclidean distance; on equal distances the lower index wins
        // because the comparison is strict. At least one key position is needed, since keyPosition
        // starts at -1.
        for (int i = 0; i < amountKeyPositions; i++)
        {
            dist = Vector2.Distance(posVect, keyPositions[i]);

            if (dist < minDist) 
            {
                minDist = dist;
                keyPosition = i;
            }
        }
        return keyGrounds[keyPosition];
    }

    private void GenerateInternal() 
    {
        ConstGrounds.Ground groundId;

        for (int yPos = 0; yPos < size; yPos++) 
        {
            for (int xPos = 0; xPos < size; xPos++) 
            {
                groundId = GetGround(new Vector2(xPos, yPos));
                gameFieldObjects[xPos, yPos] = new GameFieldObject(groundId, ConstObjects.Object.Empty);
            }
        }
    }

    public GameFieldObject[,] Generate(int size, int amountKeyFields, int rateGrass, int rateWater, int rateDesert, int rateMud) 
    {
        Debug.Log("Start generating...");
        SetKeyValues(size, amountKeyFields, rateGrass, rateWater, rateDesert, rateMud);
        gameFieldObjects = GetGameFieldObjects();
        keyPositions = GetKeyPositions();
        keyGrounds = GetKeyGrounds();
        GenerateInternal();
        Debug.Log("...Finished generating!");
        return gameFieldObjects;
    }
}
