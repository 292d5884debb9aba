/*
 * Connects the tile grid to UI and to resource calculation for the running game.
 * CalculateRessources walks the road network out from each townhall and asks RessourceCalculator
 * to calculate every production building it reaches. The other methods set sprites through
 * SpriteLoader, read the object picked in ObjectList and open the upgrade panel for a tile, all
 * working on the tile array that GameFieldInitialize stores on TileActionHandler.
 */
using UnityEngine;

public class GameFieldHandler : MonoBehaviour
{
    GameObject[,] tileArray;
    RessourceCalculator ressourceCalculator;


    public GameObject imageLoader;
    public GameObject objectList;
    public ModepanelController modepanelController;
    public FrameUpgradePanel frameUpgradePanel;

    void Start()
    {
        // Takes the array reference that GameFieldInitialize.CreateGameField assigns to
        // TileActionHandler, so tileArray is only set if that has already run.
        tileArray = GetComponent<TileActionHandler>().tileArray;
        ressourceCalculator = GetComponent<RessourceCalculator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetObjectSprite(SpriteRenderer spriteRenderer, ConstObjects.Object objId) 
    {
        spriteRenderer.sprite = imageLoader.GetComponent<SpriteLoader>().GetSprite(objId);
    }

    public void SetGroundSprite(SpriteRenderer spriteRenderer, ConstGrounds.Ground groundId)
    {
        spriteRenderer.sprite = imageLoader.GetComponent<SpriteLoader>().GetSprite(groundId);
    }

    public ConstObjects.Object GetSelectedObjFromList() 
    {
        return objectList.GetComponent<ObjectList>().selectedObject;
    }

    private TileHandler GetTileHandler(int x, int y) 
    {
        return tileArray[x, y].GetComponent<TileHandler>();
    }

    /// <summary>
    /// Depth-first flood fill. A tile is marked visited on entry, so each tile is handled at most
    /// once per search. A road spreads the search to its four neighbours, a production building
    /// ends that branch after being calculated, and any other tile simply ends the branch.
    /// </summary>
    void IterateThroughRoadsRecursive(int x, int y, bool[,] visitedArray) 
    {
        if (IsFieldValid(x, y) && !visitedArray[x, y])
        {
            visitedArray[x, y] = true;

            if (GetTileHandler(x, y).ObjectIsRoad())
            {
                if (IsFieldValid(x + 1, y) && visitedArray[x + 1, y] == false)
                {
                    IterateThroughRoadsRecursive(x + 1, y, visitedArray);
                }

                if (IsFieldValid(x - 1, y) && visitedArray[x - 1, y] == false)
                {
                    IterateThroughRoadsRecursive(x - 1, y, visitedArray);
                }

                if (IsFieldValid(x, y + 1) && visitedArray[x, y + 1] == false)
                {
                    IterateThroughRoadsRecursive(x, y + 1, visitedArray);
                }

                if (IsFieldValid(x, y - 1) && visitedArray[x, y - 1] == false)
                {
                    IterateThroughRoadsRecursive(x, y - 1, visitedArray);
                }
            }

            else if (GetTileHandler(x, y).ObjectIsProduction())
            {
                ressourceCalculator.Calculate(x, y); 
                Debug.Log(GetTileHandler(x, y).objectId + " is connected!");
            }
        }
    }

    public void CalculateRessources() 
    {
        for (int xPos = 0; xPos < tileArray.GetLength(0); xPos++)
        {
            for (int yPos = 0; yPos < tileArray.GetLength(1); yPos++)
            {
                // Each townhall gets its own visited array, so a building reachable from two
                // townhalls is calculated once for each. The townhall tile is visited first, then
                // the search starts from its four neighbours; neighbours outside the grid are
                // rejected inside the recursive call.
                if (GetTileHandler(xPos, yPos).objectId == ConstObjects.Object.Townhall_01)
                {
                    bool[,] visitedArray = new bool[tileArray.GetLength(0), tileArray.GetLength(1)];
                    IterateThroughRoadsRecursive(xPos, yPos, visitedArray);
                    IterateThroughRoadsRecursive(xPos + 1, yPos, visitedArray);
                    IterateThroughRoadsRecursive(xPos - 1, yPos, visitedArray);
                    IterateThroughRoadsRecursive(xPos, yPos + 1, visitedArray);
                    IterateThroughRoadsRecursive(xPos, yPos - 1, visitedArray);
                }
            }
        }
    }

    public bool IsFieldValid(int x, int y) 
    {
        return (x < tileArray.GetLength(0) && x >= 0 && y < tileArray.GetLength(1) && y >= 0);
    }

    public void OpenFrameUpgradePanel(TileHandler tileHandler) 
    {
        frameUpgradePanel.gameObject.SetActive(true);
        frameUpgradePanel.SetData(tileHandler);
    }
}
