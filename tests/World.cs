using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player's own scenes with the user's commands, in a fresh data folder.</summary>
public static class World
{
    public static void Frames(int count, float deltaTime = 0f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step(deltaTime);
        }
    }

    /// <summary>Starts at the main menu (which makes the data folders), then goes to the scene.</summary>
    public static void Load(string scene)
    {
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.quitRequested = false;
        Engine.LoadScene("MainMenu");
        Frames(2);
        if (scene != "MainMenu")
        {
            Engine.LoadScene(scene);
            Frames(2);
        }
    }

    /// <summary>A typed line, then the frames that run before the next one.</summary>
    public static string Do(string line)
    {
        string output = Player.Run(line);
        Frames(2);
        return output;
    }

    /// <summary>
    /// A 6x6 savegame opened in the Game scene. Rows top to bottom, as the tiles are named (Tile_X_Y, Y = row):
    /// the one grass tile, (2,2), takes the townhall; then the last column, all but its last tile, turns to grass.
    /// </summary>
    public static void StartGame()
    {
        Load("MainMenu");
        string[] rows = { "mmmmmm", "mmmmmm", "mmgmmm", "mmmmmm", "wmmmmm", "mmmmmm" };
        GameFieldObject[,] field = new GameFieldObject[6, 6];
        for (int row = 0; row < 6; row++)
        {
            for (int x = 0; x < 6; x++)
            {
                ConstGrounds.Ground ground = rows[row][x] == 'g' ? ConstGrounds.Ground.Tile_Grass : rows[row][x] == 'w' ? ConstGrounds.Ground.Tile_Water : ConstGrounds.Ground.Tile_Mud;
                field[x, 5 - row] = new GameFieldObject(ground, ConstObjects.Object.Empty);
            }
        }
        Savegame.Save(new Save { saveGameName = "test", gameField = field });
        PlayerPrefs.SetString("currentMap", "test");
        Engine.LoadScene("Game");
        Frames(2);
        for (int y = 0; y < 5; y++)
        {
            Tile(5, y).SetGround(ConstGrounds.Ground.Tile_Grass);
        }
    }

    public static TileHandler Tile(int x, int y)
    {
        return GameObject.Find("Tile_" + x + "_" + y).GetComponent<TileHandler>();
    }

    /// <summary>Selects a building in the list and clicks each tile in build mode.</summary>
    public static void Build(int listIndex, params (int x, int y)[] tiles)
    {
        Do("click ObjectList/" + listIndex);
        foreach ((int x, int y) in tiles)
        {
            Do("click Tile_" + x + "_" + y);
        }
    }
}
