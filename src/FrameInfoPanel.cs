/*
 * Fills a panel with an object's name, description and gold, wood, food and crystal build costs,
 * all looked up through ObjectInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameInfoPanel : MonoBehaviour {

    public Text textName;
    public Text textGold, textWood, textFood, textCrystal;
    public Text textDescription;

    private void Awake() {

    }
    // Use this for initialization
    void Start () {
        // Hides the panel once it first starts, so it stays invisible until other code activates
        // it.
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Fills every field but leaves the panel's active state unchanged, so callers must show it
    /// separately.
    /// </summary>
    public void SetData(ConstObjects.Object objId) {
        textName.text = ObjectInfo.GetName(objId);
        textDescription.text = ObjectInfo.GetDescription(objId);
        textGold.text = ObjectInfo.GetBuildCostGold(objId).ToString();
        textWood.text = ObjectInfo.GetBuildCostWood(objId).ToString();
        textFood.text = ObjectInfo.GetBuildCostFood(objId).ToString();
        textCrystal.text = ObjectInfo.GetBuildCostCrystal(objId).ToString();
    }
}
