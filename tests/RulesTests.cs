/*
 * Checks the game's rules directly, without clicking through scenes. It covers which object may be
 * placed over which occupant and ground, writing and reading savegames, refusing foreign types in
 * a savegame, registering and logging in accounts, and the map generator. Tests that touch files
 * load MainMenu first and then work under Application.persistentDataPath.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on: build rules, savegames, user accounts, map generation.</summary>
public class RulesTests
{
    /// <summary>
    /// A house goes on mud but not on water, a fishery on water and a townhall on desert. Wood_01
    /// can't be placed on empty mud, and a road can't go over an existing Wood_01 on grass.
    /// </summary>
    [Theory]
    [InlineData(ConstObjects.Object.Empty, ConstObjects.Object.House_01, ConstGrounds.Ground.Tile_Mud, true)]
    [InlineData(ConstObjects.Object.Empty, ConstObjects.Object.House_01, ConstGrounds.Ground.Tile_Water, false)]
    [InlineData(ConstObjects.Object.Empty, ConstObjects.Object.Fishery_01, ConstGrounds.Ground.Tile_Water, true)]
    [InlineData(ConstObjects.Object.Empty, ConstObjects.Object.Townhall_01, ConstGrounds.Ground.Tile_Desert, true)]
    [InlineData(ConstObjects.Object.Empty, ConstObjects.Object.Wood_01, ConstGrounds.Ground.Tile_Mud, false)]
    [InlineData(ConstObjects.Object.Wood_01, ConstObjects.Object.Road_All, ConstGrounds.Ground.Tile_Grass, false)]
    public void BuildRulesFollowGroundAndOccupiedTile(ConstObjects.Object existing, ConstObjects.Object newObj, ConstGrounds.Ground ground, bool allowed)
    {
        Assert.Equal(allowed, ObjectInfo.IsBuildAllowed(existing, newObj, ground));
    }

    [Fact]
    public void SavegameIsWrittenAndReadBack()
    {
        World.Load("MainMenu");
        // A 1 by 1 field is enough to check that ground and gold survive the round trip, and a
        // name never saved must load as null.
        GameFieldObject[,] field = { { new GameFieldObject(ConstGrounds.Ground.Tile_Desert, ConstObjects.Object.Empty) } };
        Savegame.Save(new Save { saveGameName = "one", gameField = field, amountGold = 7 });
        Save save = Savegame.Load("one");
        Assert.Equal(7, save.amountGold);
        Assert.Equal(ConstGrounds.Ground.Tile_Desert, save.gameField[0, 0].GetGroundId());
        Assert.Null(Savegame.Load("none"));
    }

    [Fact]
    public void SavegameBinderRefusesOtherTypes()
    {
        World.Load("MainMenu");
        // File.Create throws unless Ressources/Savegames already exists, so this relies on the
        // MainMenu load above to have made it.
        using (FileStream file = File.Create(Application.persistentDataPath + "/Ressources/Savegames/evil.dat"))
        {
#pragma warning disable SYSLIB0011
            // This writes a Userdata, a type a savegame must not hold. SYSLIB0011 is the
            // obsolete-BinaryFormatter warning, silenced around the call.
            new BinaryFormatter().Serialize(file, new Userdata { username = "x" });
#pragma warning restore SYSLIB0011
        }
        // Loading must throw rather than hand back the foreign object.
        Assert.Throws<SerializationException>(() => Savegame.Load("evil"));
    }

    [Fact]
    public void AccountsRegisterOnceAndLogInWithTheirPassword()
    {
        World.Load("MainMenu");
        // A name registers only once and never when empty. A wrong password or an unknown name
        // fails login, and a failed login gives null userdata. The stored file must not contain
        // the password as the quoted text "pw".
        Assert.True(AuthentificationController.Register("anna", "pw", out Userdata created));
        Assert.Equal("anna", created.username);
        Assert.False(AuthentificationController.Register("anna", "other", out _));
        Assert.False(AuthentificationController.Register(string.Empty, "pw", out _));
        Assert.True(AuthentificationController.Login("anna", "pw", out Userdata loggedIn));
        Assert.Equal("anna", loggedIn.username);
        Assert.DoesNotContain("\"pw\"", File.ReadAllText(Application.persistentDataPath + "/Ressources/Users/anna.dat"));
        Assert.False(AuthentificationController.Login("anna", "wrong", out Userdata refused));
        Assert.Null(refused);
        Assert.False(AuthentificationController.Login("bob", "pw", out _));
    }

    [Theory]
    [InlineData(100, 0, 0, 0, ConstGrounds.Ground.Tile_Grass)]
    [InlineData(0, 100, 0, 0, ConstGrounds.Ground.Tile_Water)]
    [InlineData(0, 0, 100, 0, ConstGrounds.Ground.Tile_Desert)]
    [InlineData(0, 0, 0, 100, ConstGrounds.Ground.Tile_Mud)]
    public void GeneratorGivesOnlyTheGroundWhoseRateIsNotZero(int grass, int water, int desert, int mud, ConstGrounds.Ground expected)
    {
        // field.Length counts every cell of the two-dimensional array, 100 here. Cast flattens the
        // array so that Assert.All checks each cell's ground.
        GameFieldObject[,] field = new GameFieldCreator().Generate(10, 20, grass, water, desert, mud);
        Assert.Equal(100, field.Length);
        Assert.All(field.Cast<GameFieldObject>(), f => Assert.Equal(expected, f.GetGroundId()));
    }
}
