/*
 * Builds the playable tile grid when the game scene starts, from the map named by the currentMap
 * PlayerPrefs key that MinimapController.SaveMap sets. CreateGameField instantiates one tile per
 * saved cell and gives it its ground. It then places a townhall on a random grass tile, centers
 * the camera there and hands the tile array to TileActionHandler and RessourceCalculator.
 */
using UnityEngine;

public class GameFieldInitialize : MonoBehaviour
{

    private int width = 0;
    private int height = 0;
    public GameObject tilePrefab;
    public Camera camera;

    void Start()
    {
        CreateGameField();
    }

    private void CreateGameField()
    {
        Save currentMapData = Savegame.Load(PlayerPrefs.GetString("currentMap"));
        GameFieldObject[,] gameField = currentMapData.gameField;

        int width = gameField.GetLength(0);
        int height = gameField.GetLength(1);

        GameObject[,] tileArray = new GameObject[width, height];

        // Rows are created from the highest yPos down, and the array row is flipped: with height
        // 25, yPos 24 is stored at row 0 and yPos 0 at row 24, so row 0 of tileArray holds the
        // tiles with the highest local y.
        for (int yPos = height - 1; yPos >= 0; yPos--)
        {
            for (int xPos = 0; xPos < width; xPos++)
            {
                GameObject childGameObj = Instantiate(tilePrefab, GetComponent<RectTransform>());

                ConstGrounds.Ground groundId = gameField[xPos, yPos].GetGroundId();
                SetGround(childGameObj, groundId);

                childGameObj.transform.localPosition = new Vector3(xPos + 0.5f, yPos - 0.5f, transform.localPosition.z);
                // The name uses the flipped row index, so it matches the tileArray slot rather
                // than the save's yPos.
                childGameObj.name = "Tile_" + xPos + "_" + ((height - yPos) - 1);

                tileArray[xPos, (height - yPos) - 1] = childGameObj;

            }
        }

        CreateTownHall(tileArray);

        GetComponent<TileActionHandler>().tileArray = tileArray;
        GetComponent<RessourceCalculator>().SetTileArray(tileArray);
    }

    private ConstGrounds.Ground GetGround(Vector2 posVect, Vector2[] keyPositions, ConstGrounds.Ground[] grounds)
    {
        float minDist = float.MaxValue;
        float dist;
        int keyPosition = -1;

        for (int i = 0; i < ConstParameters.PMG_AMOUNT_KEYPOSITIONS; i++)
        {
            dist = Vector2.Distance(posVect, keyPositions[i]);

            if (dist < minDist)
            {
                minDist = dist;
                keyPosition = i;
            }
        }
        return grounds[keyPosition];
    }

    void SetGround(GameObject obj, ConstGrounds.Ground groundId)
    {
        TileHandler tileHandler = obj.GetComponent<TileHandler>();
        tileHandler.SetGround(groundId);
    }

    private void CreateTownHall(GameObject[,] tileArray)
    {
        // Stays true only when no tile is grass, and in that case the placement loop is skipped.
        // Otherwise random tiles are drawn until one of them is grass.
        bool successful = true; // a map without grass has no place for the townhall
        foreach (GameObject tileObj in tileArray)
        {
            successful = successful && !tileObj.GetComponent<TileHandler>().GroundIs(ConstGrounds.Ground.Tile_Grass);
        }
        int width = tileArray.GetLength(0);
        int height = tileArray.GetLength(1);

        while (!successful)
        {
            int randomWidth = Random.Range(0, width);
            int randomHeight = Random.Range(0, height);

            TileHandler tile = tileArray[randomWidth, randomHeight].GetComponent<TileHandler>();
            if (tile.GroundIs(ConstGrounds.Ground.Tile_Grass)) // You should not be able to build houses next to or on the water or on a desert
            {
                tile.SetObject(ConstObjects.Object.Townhall_01, 0);
                // Converts the array row back to local y, the inverse of the flip above: row 0
                // with height 25 gives 25 - 0 - 1 - 0.5 = 23.5, the y that tile was placed at.
                CenterCamera(randomWidth + 0.5f, (height) - randomHeight - 1 - 0.5f);
                successful = true;
            }
        }
    }

    private void CenterCamera(float x, float y) 
    {
        camera.transform.position = new Vector3(x, y, 0.0f);
    }
}
