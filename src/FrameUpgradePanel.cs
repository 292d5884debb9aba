/*
 * Shows the object on a chosen tile (its name, level, current production and the build cost of its
 * next upgrade) and upgrades it when the level button is pressed. SetData stores the tile handler
 * and fills the texts from ObjectInfo. DoUpgrade places the upgrade object through the tile's
 * action handler and then refreshes the same texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameUpgradePanel : MonoBehaviour {

    /// <summary>
    /// Set only by SetData; SetDataToUI and DoUpgrade use it without a null check, so SetData must
    /// run before either.
    /// </summary>
    private TileHandler currTileHandler;

    public Text textName;

    
    public Text textUpgradeCostGold;
    public Text textUpgradeCostWood;
    public Text textUpgradeCostFood;
    public Text textUpgradeCostCrystal;

    public Text textProductionGold;
    public Text textProductionWood;
    public Text textProductionFood;
    public Text textProductionCrystal;

    public Text textLevel;

    public Button buttonLevel;



    private void SetDataToUI()
    {
        ConstObjects.Object obj = currTileHandler.GetObjectId();

        this.textName.text = ObjectInfo.GetName(obj);

        
        // The costs shown belong to the upgrade target, not the current object; with no upgrade
        // link this is Empty, whose costs are all 0.
        ConstObjects.Object upgradeObj = ObjectInfo.GetUpgradeObjId(obj);
        this.textUpgradeCostGold.text = ObjectInfo.GetBuildCostGold(upgradeObj).ToString();
        this.textUpgradeCostWood.text = ObjectInfo.GetBuildCostWood(upgradeObj).ToString();
        this.textUpgradeCostFood.text = ObjectInfo.GetBuildCostFood(upgradeObj).ToString();
        this.textUpgradeCostCrystal.text = ObjectInfo.GetBuildCostCrystal(upgradeObj).ToString();

        // Production, unlike cost, is read for the current object, e.g. House_01 shows 1 gold.
        this.textProductionGold.text = ObjectInfo.GetProductionGold(obj).ToString();
        this.textProductionWood.text = ObjectInfo.GetProductionWood(obj).ToString();
        this.textProductionFood.text = ObjectInfo.GetProductionFood(obj).ToString();
        this.textProductionCrystal.text = ObjectInfo.GetProductionCrystal(obj).ToString();

        this.textLevel.text = ObjectInfo.GetLevel(obj).ToString();

    }

    void Awake() {

    }
	void Start () {
        this.buttonLevel.onClick.AddListener(DoUpgrade);
        // The panel starts hidden, with the button already wired to DoUpgrade.
        this.gameObject.SetActive(false);
    }
	
	void Update () {
		
	}

    public void SetData(TileHandler tileHandler)
    {
        this.currTileHandler = tileHandler;
        SetDataToUI();
    }

    public void DoUpgrade()
    {
        // Only objects with an upgrade link are replaced, e.g. House_01 becomes House_02 on the
        // same X/Y; the texts are refreshed either way.
        if (ObjectInfo.IsUpgradeAllowed(currTileHandler.objectId))
        {
            currTileHandler.GetTileActionHandler().PlaceObject(ObjectInfo.GetUpgradeObjId(currTileHandler.objectId), this.currTileHandler.GetX(), this.currTileHandler.GetY());
        }
        SetDataToUI();
    } 

}
