/*
 * Generates a map on request, draws it into the attached Image as a minimap with one pixel per
 * tile, and saves it to start a game. Generate must run before SaveMap, which acts only once a map
 * exists and a name has been typed. SaveMap then writes a save with starting values, records the
 * name in PlayerPrefs and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MinimapController : MonoBehaviour
{
     MapgenObject mapgenObj;
     bool mapGenerated;
     GameFieldCreator gameFieldCreator;
     GameFieldObject[,] gameFieldObjects;

     public InputField mapName;

     Color GetPixelColor(GameFieldObject gameFieldObject)
     {
         switch (gameFieldObject.GetGroundId())
         {

             case ConstGrounds.Ground.Tile_Grass:
                 return Color.green;

             case ConstGrounds.Ground.Tile_Water:
                 return Color.blue;

             case ConstGrounds.Ground.Tile_Desert:
                 return Color.yellow;

             case ConstGrounds.Ground.Tile_Mud:
                 return new Color(0.5f, 0.4f, 0.0f);

             // Fallback color for any ground without its own case.
             default:
                 return Color.cyan;
         }
     }

     void Start()
     {
         gameFieldCreator = new GameFieldCreator();
         mapGenerated = false;
     }

     // Update is called once per frame
     void Update()
     {

     }

     public void Generate(MapgenObject mapgenObject)
     {
         mapgenObj = mapgenObject;
         gameFieldObjects = gameFieldCreator.Generate(mapgenObj.sizeOfGameFieldInt, mapgenObj.amountOfFieldsInt, mapgenObj.rateGrassInt, mapgenObj.rateWaterInt, mapgenObj.rateDesertInt, mapgenObj.rateMudInt);

         // A texture and sprite created at runtime are not freed along with the Image, so the
         // previous pair is destroyed before each new generation replaces it.
         Sprite oldSprite = transform.GetComponent<Image>().sprite;
         if (oldSprite != null)
         {
             Destroy(oldSprite.texture);
             Destroy(oldSprite);
         }

         Texture2D newTexture = new Texture2D(mapgenObj.sizeOfGameFieldInt, mapgenObj.sizeOfGameFieldInt);
         Sprite newSprite = Sprite.Create(newTexture, new Rect(0, 0, mapgenObj.sizeOfGameFieldInt, mapgenObj.sizeOfGameFieldInt), new Vector2(0, 0));
         transform.GetComponent<Image>().sprite = newSprite;

         for (int i = 0; i < newTexture.height; i++)
         {
             for (int j = 0; j < newTexture.width; j++)
             {
                 // Pixel (j, i) shows cell [j, i]; the texture origin is its lower-left corner, so
                 // cell row 0 is the bottom row of the minimap.
                 Color pixColor = GetPixelColor(gameFieldObjects[j, i]);
                 newTexture.SetPixel(j, i, pixColor);
             }
         }
         // Point filtering keeps each tile a sharp square when the small texture is scaled up, and
         // the SetPixel changes only appear after Apply uploads them.
         newTexture.filterMode = FilterMode.Point;
         newTexture.Apply();

         mapGenerated = true;
     }

     public void SaveMap() 
     {
         if (mapGenerated && !mapName.text.Equals(string.Empty)) 
         {
            Save newSave = new Save();
            newSave.saveGameName = mapName.text;
            newSave.gameField = gameFieldObjects;

            newSave.time = ConstParameters.TICK_IN_SECONDS;
            newSave.amountGold = ConstParameters.START_AMOUNT_GOLD;
            newSave.amountWood = ConstParameters.START_AMOUNT_WOOD;

            newSave.amountFood = ConstParameters.START_AMOUNT_FOOD;
            newSave.amountCrystal = ConstParameters.START_AMOUNT_CRYSTAL;

            Savegame.Save(newSave);

            PlayerPrefs.SetString("currentMap", mapName.text);
            SceneManager.LoadScene("Game");

         }
     }
}
