/// <summary>
/// Numeric ground types for map tiles; ObjectInfo uses them to choose which build-permission flag
/// to check.
/// </summary>
public static class ConstGrounds
{

    public enum Ground
    {
        Tile_Grass = 0,
        Tile_Mud = 1,
        Tile_Water = 2,
        Tile_Desert = 3
    };

}
