/*
 * Holds the player's four resource amounts and mirrors every change on the Sidebar. Calculate is
 * called per tile: it adds the building's fixed per-tick production and, for farms, a bonus
 * counted from matching tiles around it. HasEnoughRessources and SubBuildingRessources form a
 * check-then-pay pair used before building. Calculate and the neighbour counting read the grid
 * passed to SetTileArray.
 */
using UnityEngine;

public class RessourceCalculator : MonoBehaviour
{
    public GameObject sidebar;
    int amountGold;
    int amountWood;
    int amountFood;
    int amountCrystal;

    private GameObject[,] tileArray;

    // Use this for initialization
    void Start()
    {
        amountGold = ConstParameters.START_AMOUNT_GOLD;
        amountWood = ConstParameters.START_AMOUNT_WOOD;
        amountFood = ConstParameters.START_AMOUNT_FOOD;
        amountCrystal = ConstParameters.START_AMOUNT_CRYSTAL;
        // The sidebar must exist with a Sidebar component before Start, or GetComponent returns
        // null and the Set calls fail.
        UpdateSidebar();
    }

    private void UpdateSidebar()
    {
        Sidebar tSidebar = sidebar.GetComponent<Sidebar>();
        tSidebar.SetGold(amountGold);
        tSidebar.SetWood(amountWood);
        tSidebar.SetFood(amountFood);
        tSidebar.SetCrystal(amountCrystal);
    }

    /// <summary>
    /// Scans the 3x3 block centred on (x, y), including the centre tile, and counts tiles whose
    /// object matches. For example, a woodcutter with three Wood_01 tiles around it returns 3.
    /// </summary>
    private int CalculateRessources(int x, int y, ConstObjects.Object farmableId)
    {
        int result = 0;
        for (int i = x- 1; i <= x + 1; i++)
        {
            for (int j = y - 1; j <= y+ 1; j++)
            {
                // TileIsValid filters out cells past the grid edge, and a null grid counts
                // nothing.
                if (TileIsValid(i, j) && tileArray[i, j].GetComponent<TileHandler>().objectId == farmableId)
                {
                    result++;
                }
            }
        }
        return result;
    }

    private bool TileIsValid(int x, int y)
    {
        return tileArray != null && x >= 0 && y >= 0 && x < tileArray.GetLength(0) && y < tileArray.GetLength(1);
    }

    private void AddGold(int amount)
    {
        // A zero amount skips the sidebar refresh; every non-zero call refreshes all four labels.
        if(amount != 0)
        {
            this.amountGold += amount;
            UpdateSidebar();
        }
        
    }

    private void AddWood(int amount)
    {
        if (amount != 0)
        {
            this.amountWood += amount;
            UpdateSidebar();
        }
    }

    private void AddFood(int amount)
    {
        if (amount != 0)
        {
            this.amountFood += amount;
            UpdateSidebar();
        }
    }

    private void AddCrystal(int amount)
    {
        if (amount != 0)
        {
            this.amountCrystal += amount;
            UpdateSidebar();
        }
    }

    private void CalculateStandardProduction(ConstObjects.Object objId)
    {
        AddGold(ObjectInfo.GetProductionGold(objId));
        AddWood(ObjectInfo.GetProductionWood(objId));
        AddFood(ObjectInfo.GetProductionFood(objId));
        AddCrystal(ObjectInfo.GetProductionCrystal(objId));
    }

    private void CalculateFarmProduction(int x, int y, ConstObjects.Object objId)
    {
        // Only Woodcutter_01 and Mill_01 have a farm rule; any other object that IsFarm accepts
        // just logs an error and gains nothing extra.
        switch (objId)
        {
            case ConstObjects.Object.Woodcutter_01:
                AddWood(CalculateRessources(x, y, ConstObjects.Object.Wood_01));
                break;
            case ConstObjects.Object.Mill_01:
                AddFood(CalculateRessources(x, y, ConstObjects.Object.Wheat_01));
                break;
            default:
                Debug.LogError("Invalid objectId for CalculateFarmProduction: " + objId);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTileArray(GameObject[,] tileArray)
    {
        this.tileArray = tileArray;
    }

    /// <summary>
    /// A resource equal to the cost counts as enough; one unit short fails.
    /// </summary>
    public bool HasEnoughRessources(ConstObjects.Object objId)
    {
        bool result = true;
        result = result && !(this.amountGold < ObjectInfo.GetBuildCostGold(objId));
        result = result && !(this.amountWood < ObjectInfo.GetBuildCostWood(objId));
        result = result && !(this.amountFood < ObjectInfo.GetBuildCostFood(objId));
        result = result && !(this.amountCrystal < ObjectInfo.GetBuildCostCrystal(objId));
        return result;
    }

    /// <summary>
    /// Deducts without checking, so callers should call HasEnoughRessources first or amounts can go
    /// negative.
    /// </summary>
    public void SubBuildingRessources(ConstObjects.Object objId)
    {
        AddGold(-ObjectInfo.GetBuildCostGold(objId));
        AddWood(-ObjectInfo.GetBuildCostWood(objId));
        AddFood(-ObjectInfo.GetBuildCostFood(objId));
        AddCrystal(-ObjectInfo.GetBuildCostCrystal(objId));
    }

    public void Calculate(int x, int y)
    {
        // tileArray must already be set and (x, y) must be inside it, because this line indexes it
        // directly.
        TileHandler thandler = tileArray[x, y].GetComponent<TileHandler>();
        CalculateStandardProduction(thandler.objectId);
        // Standard production is added first, then the farm bonus, so a farm gains both.
        if (ObjectInfo.IsFarm(thandler.objectId))
        {
            CalculateFarmProduction(x, y, thandler.objectId);
        }
    }
}
