/*
 * Plays the single-player game end to end through the World helpers. Each test loads a scene,
 * drives it with text commands such as click, type, axis and touch, and runs frames where time
 * matters. It then checks the objects GameObject.Find returns or the text a show command gives
 * back. Tests that need a running game start with StartGame, place objects with Build, given a
 * build-list entry and tiles, and read tiles back with Tile. As the tests show, entry 0 builds
 * roads, 1 a townhall, 2 a house and 3 a woodcutter.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static World;

/// <summary>The single-player game, each action through the player's own scenes and commands.</summary>
public class GameTests
{
    [Fact]
    public void MainMenuButtonsOpenTheirScenesAndQuit()
    {
        Load("MainMenu");
        Do("click ButtonSingleplayer");
        Assert.NotNull(GameObject.Find("InputSize"));
        Do("click ButtonBack");
        Do("click ButtonMultiplayer");
        Assert.NotNull(GameObject.Find("WindowLogin"));
        Do("click ButtonMainMenu");
        Do("click ButtonExit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void GeneratedMinimapShowsTheGrounds()
    {
        // Grass, desert and mud rates are typed as zero, and only water's rate is left as the
        // scene sets it. So the 8 by 8 map has one ground throughout: every minimap row reads as
        // eight a cells, and the legend gives a as blue.
        Load("Mapgen");
        Do("type InputSize 8");
        Do("type InputRateGrass 0");
        Do("type InputRateDesert 0");
        Do("type InputRateMud 0");
        Do("click ButtonGenerate");
        string minimap = Do("show Minimap");
        Assert.Contains("  aaaaaaaa\n", minimap);
        Assert.Contains("a = " + Color.blue, minimap);
        // The minimap texture must be as wide as the typed size, 8 here.
        Assert.Equal(8, GameObject.Find("Minimap").GetComponent<UnityEngine.UI.Image>().sprite.texture.width);
    }

    [Theory]
    [InlineData("InputSize", "5")]
    [InlineData("InputSize", "")]
    [InlineData("InputSize", "ten")]
    [InlineData("InputAmountOfFields", "0")]
    public void BadInputGeneratesNoMap(string field, string value)
    {
        // A size of 5, an empty size, a non-number and zero fields must each stop generation. The
        // minimap keeps no sprite, and Play with a name typed still leaves the Mapgen scene up, as
        // ButtonPlay shows.
        Load("Mapgen");
        Do("type " + field + " " + value);
        Do("click ButtonGenerate");
        Do("type InputMapName town");
        Do("click ButtonPlay");
        Assert.Null(GameObject.Find("Minimap").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.NotNull(GameObject.Find("ButtonPlay"));
    }

    [Fact]
    public void SaveMapWritesTheSavegameAndStartsTheGame()
    {
        // Play without a map name stays in Mapgen. With a name, it writes town.dat under
        // Ressources/Savegames and builds the game field with one child of GameField per tile,
        // MAP_SIZE squared in all.
        Load("Mapgen");
        Do("click ButtonGenerate");
        Do("click ButtonPlay");
        Assert.NotNull(GameObject.Find("ButtonPlay"));
        Do("type InputMapName town");
        Do("click ButtonPlay");
        Assert.True(File.Exists(Application.persistentDataPath + "/Ressources/Savegames/town.dat"));
        Assert.Equal(ConstParameters.MAP_SIZE * ConstParameters.MAP_SIZE, GameObject.Find("GameField").transform.childCount);
        Load("Mapgen");
        Do("type InputRateGrass 0");
        Do("click ButtonGenerate");
        Do("type InputMapName dry");
        // A map without grass must still start a game. Running the click on a task and waiting at
        // most 30 seconds makes a hang fail the test instead of stalling the run.
        Assert.True(Task.Run(() => Do("click ButtonPlay")).Wait(TimeSpan.FromSeconds(30)));
        Assert.NotNull(GameObject.Find("GameField"));
    }

    [Fact]
    public void GameFieldHasTheTownhallOnGrassAndTheStartResources()
    {
        // After StartGame, tile (2,2) must hold the townhall and the main camera must sit on it.
        // The sidebar starts at 500 gold, 500 crystal and a ticker of 10:00.
        StartGame();
        Assert.Equal(ConstObjects.Object.Townhall_01, Tile(2, 2).objectId);
        Assert.Contains(") | SpriteRenderer sprite=Townhall_01", Do("show Tile_2_2"));
        Assert.Equal(Tile(2, 2).transform.position, GameObject.Find("MainCamera").transform.position);
        string sidebar = Do("show Sidebar");
        Assert.Contains("TextGold | Text \"500\"", sidebar);
        Assert.Contains("TextCrystal | Text \"500\"", sidebar);
        Assert.Contains("TextTicker | Text \"10:00\"", sidebar);
    }

    [Fact]
    public void SecondClickOnTheBuildListOpensTheInfoPanel()
    {
        // The first click on entry 2 only selects House_01 and lights its border to alpha 0.2,
        // while entry 0 stays at alpha 0. The info panel appears only when the same entry is
        // clicked again, and then shows the house's name, description and wood cost of 5.
        StartGame();
        Do("click ObjectList/2");
        Assert.Equal(ConstObjects.Object.House_01, GameObject.Find("ObjectList").GetComponent<ObjectList>().selectedObject);
        Assert.Contains("Border | Image sprite= color=" + new Color(1, 1, 1, 0.2f), Do("show ObjectList/2"));
        Assert.Contains("Border | Image sprite= color=" + new Color(1, 1, 1, 0), Do("show ObjectList/0"));
        Assert.Null(GameObject.Find("FrameInfopanel"));
        Do("click ObjectList/2");
        string panel = Do("show FrameInfopanel");
        Assert.Contains("TextName | Text \"House\"", panel);
        Assert.Contains("TextDescription | Text \"Houses produce gold.\"", panel);
        Assert.Contains("TextWood | Text \"5\"", panel);
    }

    [Fact]
    public void ModeButtonsShowTheActiveMode()
    {
        // The active mode's button turns fully opaque in its own colour, red for Destroy and the
        // 255, 206, 0 colour for Info. The inactive Build button keeps a colour with alpha 100 of
        // 255.
        StartGame();
        Do("click ButtonDestroy");
        Assert.True(GameObject.Find("Modepanel").GetComponent<ModepanelController>().InDestroyMode());
        string modes = Do("show Modepanel");
        Assert.Contains("ButtonDestroy | Image sprite= color=" + (Color)new Color32(255, 0, 0, 255), modes);
        Assert.Contains("ButtonBuild | Image sprite= color=" + (Color)new Color32(0, 90, 4, 100), modes);
        Do("click ButtonInfo");
        Assert.Contains("ButtonInfo | Image sprite= color=" + (Color)new Color32(255, 206, 0, 255), Do("show Modepanel"));
        Do("click ButtonBuild");
        Assert.True(GameObject.Find("Modepanel").GetComponent<ModepanelController>().InBuildMode());
    }

    [Fact]
    public void BuildingPaysItsCostsAndKeepsTheGroundAndTileRules()
    {
        // Of three houses tried, only the one on (3,3) is placed: (0,4) stays empty, and the
        // townhall on (2,2) is not replaced. Wood must then read 495 after that one house, whose
        // wood cost the info panel gives as 5.
        StartGame();
        Build(2, (3, 3), (0, 4), (2, 2));
        Assert.Equal(ConstObjects.Object.House_01, Tile(3, 3).objectId);
        Assert.Equal(ConstObjects.Object.Empty, Tile(0, 4).objectId);
        Assert.Equal(ConstObjects.Object.Townhall_01, Tile(2, 2).objectId);
        Assert.Contains("TextWood | Text \"495\"", Do("show Sidebar"));
        // A second townhall may go on (1,1) but not on (1,3), and food then reads 48.
        Build(1, (1, 1), (1, 3));
        Assert.Equal(ConstObjects.Object.Townhall_01, Tile(1, 1).objectId);
        Assert.Equal(ConstObjects.Object.Empty, Tile(1, 3).objectId);
        Assert.Contains("TextFood | Text \"48\"", Do("show Sidebar"));
    }

    [Fact]
    public void RoadsTakeShapeAndRotationFromTheirNeighbours()
    {
        // A lone road is Road_None, and each added neighbour reshapes the roads beside it. Two
        // roads side by side become Road_Single turned 90 and 270 degrees, facing each other.
        // (4,2), with neighbours on two sides at a corner, becomes Road_Ankle, and with all four
        // sides filled, Road_All. (4,1), with three neighbours, becomes Road_T at 90, and (4,3),
        // between (4,2) and (4,4), Road_Opposite.
        StartGame();
        Build(0, (3, 2));
        Assert.Equal(ConstObjects.Object.Road_None, Tile(3, 2).objectId);
        Build(0, (4, 2));
        Assert.Contains("rot=90 | SpriteRenderer sprite=Road_Single", Do("show Tile_3_2"));
        Assert.Contains("rot=270 | SpriteRenderer sprite=Road_Single", Do("show Tile_4_2"));
        Build(0, (4, 1));
        Assert.Contains("rot=270 | SpriteRenderer sprite=Road_Ankle", Do("show Tile_4_2"));
        Build(0, (4, 3), (5, 2));
        Assert.Contains(") | SpriteRenderer sprite=Road_All", Do("show Tile_4_2"));
        Build(0, (3, 1), (5, 1));
        Assert.Contains("rot=90 | SpriteRenderer sprite=Road_T", Do("show Tile_4_1"));
        Build(0, (4, 4));
        Assert.Contains(") | SpriteRenderer sprite=Road_Opposite", Do("show Tile_4_3"));
    }

    [Fact]
    public void DestroyRemovesWhatMayBeDestroyedAndRoadsFollow()
    {
        // Destroying the middle road of three empties its tile and clears its sprite, and both
        // ends turn back into Road_None. In the same mode, a click on the townhall at (2,2) leaves
        // it in place.
        StartGame();
        Build(0, (3, 2), (4, 2), (5, 2));
        Do("click ButtonDestroy");
        Do("click Tile_4_2");
        Assert.Equal(ConstObjects.Object.Empty, Tile(4, 2).objectId);
        Assert.Contains("SpriteRenderer sprite= | TileObject", Do("show Tile_4_2"));
        Assert.Equal(ConstObjects.Object.Road_None, Tile(3, 2).objectId);
        Assert.Equal(ConstObjects.Object.Road_None, Tile(5, 2).objectId);
        Do("click Tile_2_2");
        Assert.Equal(ConstObjects.Object.Townhall_01, Tile(2, 2).objectId);
    }

    [Fact]
    public void UpgradePanelUpgradesAHouseAndLeavesAWoodcutter()
    {
        // An info click on the level-one house opens its upgrade panel, with an upgrade cost of 40
        // gold and production of 1 gold. After the upgrade the tile holds House_02, named
        // Residence, at level 2, and gold reads 454. Upgrading the woodcutter on (1,1) leaves it
        // as Woodcutter_01 and leaves gold unchanged.
        StartGame();
        Build(2, (3, 3));
        Build(3, (1, 1));
        Do("click ButtonInfo");
        Do("click Tile_3_3");
        string panel = Do("show FrameUpgradePanel");
        Assert.Contains("TextUpgradeCostGold | Text \"40\"", panel);
        Assert.Contains("TextProductionGold | Text \"1\"", panel);
        Do("click ButtonUpgrade");
        Assert.Equal(ConstObjects.Object.House_02, Tile(3, 3).objectId);
        panel = Do("show FrameUpgradePanel");
        Assert.Contains("TextName | Text \"Residence\"", panel);
        Assert.Contains("TextLevel | Text \"2\"", panel);
        Assert.Contains("TextGold | Text \"454\"", Do("show Sidebar"));
        Do("click Tile_1_1");
        Do("click ButtonUpgrade");
        Assert.Equal(ConstObjects.Object.Woodcutter_01, Tile(1, 1).objectId);
        Assert.Contains("TextGold | Text \"454\"", Do("show Sidebar"));
    }

    [Fact]
    public void TickMakesWhatIsJoinedByRoadProduce()
    {
        // Houses on (3,3) and (1,2) each touch a road: (3,2) and (1,1). The house on (0,0) has no
        // road beside it. One frame advanced by 10.5 seconds must add 5 gold and 3 wood and leave
        // the ticker reading 10:00.
        StartGame();
        Build(0, (3, 2), (4, 2));
        Build(2, (3, 3), (0, 0));
        Build(3, (4, 1));
        Build(4, (5, 0), (5, 1), (5, 2));
        Build(0, (3, 1), (2, 1), (1, 1));
        Build(2, (1, 2));
        string before = Do("show Sidebar");
        Assert.Contains("TextGold | Text \"474\"", before);
        Assert.Contains("TextWood | Text \"485\"", before);
        Frames(1, 10.5f);
        string after = Do("show Sidebar");
        Assert.Contains("TextGold | Text \"479\"", after);
        Assert.Contains("TextWood | Text \"488\"", after);
        Assert.Contains("TextTicker | Text \"10:00\"", after);
    }

    [Fact]
    public void CameraPansWithTheAxesAndZoomStaysInItsRange()
    {
        // Holding Horizontal at 1 through one 0.5-second frame must move the camera 2.5 units
        // along x and none along y, which is 5 units a second. The two touch commands pinch far
        // past the limits, so orthographicSize clamps to 20 one way and to 2 the other.
        StartGame();
        Transform camera = GameObject.Find("MainCamera").transform;
        Vector3 start = camera.position;
        Do("axis Horizontal 1");
        Frames(1, 0.5f);
        Do("axis Horizontal 0");
        Assert.Equal(start.x + 2.5f, camera.position.x, 3);
        Assert.Equal(start.y, camera.position.y, 3);
        Do("touch 0 0 0 0 100 0 -50000 0");
        Assert.Equal(20f, camera.GetComponent<Camera>().orthographicSize);
        Do("touch 0 0 0 0 100000 0 99999 0");
        Assert.Equal(2f, camera.GetComponent<Camera>().orthographicSize);
    }
}
