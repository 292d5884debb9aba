/*
 * Tracks which of three edit modes (build, destroy, info) is active and shows it on three buttons,
 * with the active one at full alpha and the others translucent. Other code asks for the mode
 * through the In...Mode methods, and the Set...Active methods switch it.
 */
using UnityEngine;
using UnityEngine.UI;


public class ModepanelController : MonoBehaviour
{
    /// <summary>
    /// Defaults to ModeBuild, value 0, before Start runs, which matches what Start sets.
    /// </summary>
    private ConstViewModes.Buildmode mode;

    public Button buttonBuild;
    public Button buttonDestroy;
    public Button buttonInfo;

    // Use this for initialization
    void Start()
    {
        // Needed so the build button is highlighted at startup; the field value alone does not
        // change any colour.
        SetBuildingModeActive();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets all three buttons to alpha 100 while keeping their RGB. Each setter calls this first
    /// and then raises only its own button to alpha 255, so exactly one button stands out.
    /// </summary>
    private void SetAllModesInactive()
    {
        this.buttonBuild.GetComponent<Image>().color = new Color32(0, 90, 4, 100);
        this.buttonDestroy.GetComponent<Image>().color = new Color32(255, 0, 0, 100);
        this.buttonInfo.GetComponent<Image>().color = new Color32(255, 206, 0, 100);
    }

    public bool InBuildMode()
    {
        return this.mode == ConstViewModes.Buildmode.ModeBuild;
    }

    public bool InDestroyMode()
    {
        return this.mode == ConstViewModes.Buildmode.ModeDestroy;
    }

    public bool InInfoMode()
    {
        return this.mode == ConstViewModes.Buildmode.ModeInfo;
    }

    public void SetBuildingModeActive()
    {
        this.SetAllModesInactive();
        this.mode = ConstViewModes.Buildmode.ModeBuild;
        buttonBuild.GetComponent<Image>().color = new Color32(0, 90, 4, 255);
    }

    public void SetDestroyModeActive()
    {
        this.SetAllModesInactive();
        this.mode = ConstViewModes.Buildmode.ModeDestroy;
        this.buttonDestroy.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
    }

    public void SetInfoModeActive()
    {
        this.SetAllModesInactive();
        this.mode = ConstViewModes.Buildmode.ModeInfo;
        this.buttonInfo.GetComponent<Image>().color = new Color32(255, 206, 0, 255);
    }


}
