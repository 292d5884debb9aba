/// <summary>
/// Numeric edit modes that ModepanelController stores, switches and reports to other code.
/// </summary>
public static class ConstViewModes
{
    public enum Buildmode
    {
        ModeBuild = 0,
        ModeDestroy = 1,
        ModeInfo = 2
    }
};
