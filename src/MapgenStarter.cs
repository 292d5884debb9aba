/*
 * Reads map-generation settings from input fields, turns them into a MapgenObject and hands it to
 * the minimap controller. GetData returns null as soon as any field is invalid, and Generate then
 * only logs instead of generating.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapgenStarter : MonoBehaviour
{
    public InputField mapName;
    public InputField sizeOfGameField;
    public InputField amountOfFields;
    
    public InputField rateGrass;
    public InputField rateWater;
    public InputField rateDesert;
    public InputField rateMud;

    public MinimapController minimapController;

    /**
     * Transforms the input into a MapgenObject and returns it
     * @return MapgenObject representing the input | or Null if there was an error
     * */
    private MapgenObject GetData()
    {
        MapgenObject result = new MapgenObject();
        result.mapName = this.mapName.text;

        bool valInput = true;
        // Each step parses only while valInput is still true, because && short-circuits; after the
        // first failure the later out fields keep their defaults, but the whole result is
        // discarded. The size must be at least 6, so "5" or "abc" rejects the input.
        valInput = valInput && int.TryParse(this.sizeOfGameField.text, out result.sizeOfGameFieldInt) && result.sizeOfGameFieldInt > 5; //sizeOfGameField must be > 5
        valInput = valInput && int.TryParse(this.amountOfFields.text,  out result.amountOfFieldsInt) && result.amountOfFieldsInt > 0; //amountOfFields must be > 0
        // The rates only need to parse as integers; negative values and any total are accepted
        // here.
        valInput = valInput && int.TryParse(this.rateGrass.text,       out result.rateGrassInt);
        valInput = valInput && int.TryParse(this.rateWater.text,       out result.rateWaterInt);
        valInput = valInput && int.TryParse(this.rateDesert.text,      out result.rateDesertInt);
        valInput = valInput && int.TryParse(this.rateMud.text,         out result.rateMudInt);
        
        if (valInput)
        {
            return result;
        }
        else
        {
            return null;
        }
    }

    public void Generate()
    {
        MapgenObject mapData = this.GetData();
        
        // Invalid input only writes a log line; no message reaches the UI.
        if (mapData == null)
        {
            Debug.Log("NULL!");
        }

        if (mapData != null)
        {
            this.minimapController.Generate(mapData);
       }
    }
}
