/*
 * Places and removes objects on the tile grid and keeps roads connected. A road's shape and
 * rotation are never taken from the caller; they are worked out from which of the four orthogonal
 * neighbours are roads. After a road is placed or removed, each road neighbour is rebuilt once so
 * it picks up the new or lost connection. Building costs are paid through the RessourceCalculator
 * on the same GameObject before anything is placed.
 */
using UnityEngine;

public class TileActionHandler : MonoBehaviour
{
    public GameObject[,] tileArray;

    /// <summary>
    /// Picks the shape from the number of connected sides. Two sides give Road_Opposite for a
    /// straight line and Road_Ankle for a corner. The default branch cannot be reached, since the
    /// count is always between 0 and 4.
    /// </summary>
    private ConstObjects.Object GetStreetByNeighbours(bool top, bool right, bool bottom, bool left)
    {
        int neighbours = 0;
        if (top)
        {
            neighbours++;
        }

        if (right)
        {
            neighbours++;
        }

        if (bottom)
        {
            neighbours++;
        }

        if (left)
        {
            neighbours++;
        }

        switch (neighbours)
        {
            case 0:
                return ConstObjects.Object.Road_None;
            case 1:
                return ConstObjects.Object.Road_Single;
            case 2:
                if ((top && bottom) || (left && right))
                {
                    return ConstObjects.Object.Road_Opposite;
                }
                else
                {
                    return ConstObjects.Object.Road_Ankle;
                }
            case 3:
                return ConstObjects.Object.Road_T;
            case 4:
                return ConstObjects.Object.Road_All;
            default:
                Debug.LogError("No Roadobject found!");
                return ConstObjects.Object.Empty;
        }
    }

    /// <summary>
    /// Returns the number of quarter turns, 0 to 3, which TileHandler.SetObject turns into 360 -
    /// rotation * 90 degrees. For example, a Road_Single joined only at the top returns 2, a 180
    /// degree turn. Road_T is oriented by its missing side.
    /// </summary>
    private int GetStreetRotationByNeighbours(ConstObjects.Object objId, bool top, bool right, bool bottom, bool left)
    {
        switch (objId)
        {
            case ConstObjects.Object.Road_All:
                return 0;
            case ConstObjects.Object.Road_Ankle:
                if (top && right)
                {
                    return 2;
                }
                else if (right && bottom)
                {
                    return 3;
                }
                else if (bottom && left)
                {
                    return 0;
                }
                else if (left && top)
                {
                    return 1;
                }
                // Reached only for corner combinations that GetStreetByNeighbours never produces,
                // so execution falls through to the error log below.
                break;
            case ConstObjects.Object.Road_None:
                return 0;
            case ConstObjects.Object.Road_Opposite:
                if (top && bottom)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            case ConstObjects.Object.Road_Single:
                if (top)
                {
                    return 2;
                }
                else if (right)
                {
                    return 3;
                }
                else if (bottom)
                {
                    return 0;
                }
                else if (left)
                {
                    return 1;
                }
                break;
            case ConstObjects.Object.Road_T:
                if (!top)
                {
                    return 3;
                }
                else if (!right)
                {
                    return 0;
                }
                else if (!bottom)
                {
                    return 1;
                }
                else if (!left)
                {
                    return 2;
                }
                break;
        }
        Debug.LogError("No Streetrotation found!");
        return 0;
    }

    /// <summary>
    /// Only direct neighbours are rebuilt. PlaceStreetInternal does not call back here, so the
    /// update stops after one step instead of spreading across the road network.
    /// </summary>
    private void UpdateNeighbours(int x, int y)
    {
        // Top is y - 1 and bottom is y + 1 in grid coordinates.
        bool top = IsFieldValid(x, y - 1) && tileArray[x, y - 1].GetComponent<TileHandler>().ObjectIsRoad();
        bool right = IsFieldValid(x + 1, y) && tileArray[x + 1, y].GetComponent<TileHandler>().ObjectIsRoad();
        bool bottom = IsFieldValid(x, y + 1) && tileArray[x, y + 1].GetComponent<TileHandler>().ObjectIsRoad();
        bool left = IsFieldValid(x - 1, y) && tileArray[x - 1, y].GetComponent<TileHandler>().ObjectIsRoad();

        if (top)
        {
            PlaceStreetInternal(x, y - 1);
        }

        if (right)
        {
            PlaceStreetInternal(x + 1, y);
        }

        if (bottom)
        {
            PlaceStreetInternal(x, y + 1);
        }

        if (left)
        {
            PlaceStreetInternal(x - 1, y);
        }
    }

    private void PlaceStreetInternal(int x, int y)
    {
        Debug.Log(x + " | " + y);
        bool top = IsFieldValid(x, y - 1) && tileArray[x, y - 1].GetComponent<TileHandler>().ObjectIsRoad();
        bool right = IsFieldValid(x + 1, y) && tileArray[x + 1, y].GetComponent<TileHandler>().ObjectIsRoad();
        bool bottom = IsFieldValid(x, y + 1) && tileArray[x, y + 1].GetComponent<TileHandler>().ObjectIsRoad();
        bool left = IsFieldValid(x - 1, y) && tileArray[x - 1, y].GetComponent<TileHandler>().ObjectIsRoad();

        // The centre tile's own shape is recalculated, so any road id the caller chose is
        // replaced.
        ConstObjects.Object objId = GetStreetByNeighbours(top, right, bottom, left);
        int rotation = GetStreetRotationByNeighbours(objId, top, right, bottom, left);

        PlaceObjectInternal(objId, rotation, x, y);
    }

    /// <summary>
    /// Resources are deducted only when all four amounts cover the cost; otherwise nothing changes.
    /// </summary>
    private bool CalculateBuildingCosts(ConstObjects.Object objId)
    {
        RessourceCalculator rscCalc = GetComponent<RessourceCalculator>();
        if (rscCalc.HasEnoughRessources(objId)) {
            rscCalc.SubBuildingRessources(objId);
            return true;
        }
        return false;
    }

    public bool IsFieldValid(int x, int y)
    {
        // Assumes tileArray is set; a null grid makes GetLength throw.
        return x < tileArray.GetLength(0) && x >= 0 && y < tileArray.GetLength(1) && y >= 0;
    }

    public void PlaceObject(ConstObjects.Object objId, int x, int y)
    {
        // The cost is checked and paid before placement, using the id passed in, even for roads
        // whose final shape differs.
        if (CalculateBuildingCosts(objId))
        {
            if (ObjectInfo.IsRoad(objId))
            {
                PlaceStreet(x, y);
            }
            else
            {
                PlaceObjectInternal(objId, 0, x, y);
            }
        }
    }

    /// <summary>
    /// Places directly with no cost or rule checks; it is used for road reshaping as well as normal
    /// placement.
    /// </summary>
    public void PlaceObjectInternal(ConstObjects.Object objId, int rotation, int x, int y)
    {
        tileArray[x, y].gameObject.GetComponent<TileHandler>().SetObject(objId,rotation);
    }

    public void PlaceStreet(int x, int y)
    {
        // The centre must become a road first so that the neighbour rebuild sees it as connected.
        PlaceStreetInternal(x, y);

        UpdateNeighbours(x, y);
    }

    public void DestroyObjectInternal(ConstObjects.Object objId, int x, int y)
    {
        // The object is removed before the neighbours are updated so they no longer count this
        // tile as a road.
        tileArray[x, y].gameObject.GetComponent<TileHandler>().RemoveObject();
        if (ObjectInfo.IsRoad(objId))
        {
            UpdateNeighbours(x, y);
        }
    }

    public void DestroyObject(ConstObjects.Object objId, int x, int y)
    {
        if (ObjectInfo.IsDestroyAllowed(objId))
        {
            DestroyObjectInternal(objId, x, y);
        }
    }
}
