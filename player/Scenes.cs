/*
 * Builds each of five scenes in code and registers the builders under their scene names for
 * Engine.LoadScene. A builder creates objects through Make, which adds the listed components plus
 * a RectTransform and parents the object. It then assigns the scripts' public fields to other
 * objects, templates and default values, and wires button clicks to script methods. LoadScene runs
 * a builder with loading set, so no Awake runs until the whole scene exists and every field here
 * has been assigned. Template trees passed through Engine.Prefab leave the scene, so only their
 * instantiated copies take part in frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The five scenes as the Unity editor would have saved them: objects, components, field values and wiring.</summary>
public static class Scenes
{
    public static void Register()
    {
        // The keys are the names Engine.LoadScene accepts, including the player's first argument
        // and the loader.LoadScene calls below.
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Mapgen"] = Mapgen;
        Engine.scenes["Game"] = Game;
        Engine.scenes["MultiplayerLobby"] = MultiplayerLobby;
        Engine.scenes["Server"] = Server;
    }

    private static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        // Appending RectTransform makes the GameObject constructor use it as the transform, so
        // every object built here has one. A null parent leaves the object at the root.
        GameObject go = new GameObject(name, types.Append(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent?.transform);
        return go;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    private static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        // The components end up in the order transform, Image, Button. A null onClick adds no
        // listener here, so a click does nothing unless other code adds one.
        Button button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static InputField MakeInput(string name, GameObject parent, object value)
    {
        InputField input = Add<InputField>(name, parent);
        // Every default goes through its ToString, so numeric constants become the fields'
        // starting text; a null value would throw.
        input.text = value.ToString();
        return input;
    }

    private static void MainMenu()
    {
        // MainMenu and Server both get a ServerSetup object.
        Make("ServerSetup", null, typeof(ServerSetup));
        CustomSceneLoader loader = Add<CustomSceneLoader>("CustomSceneLoader", null);
        GameObject canvas = Make("Canvas", null);
        // The lambdas capture this scene's loader, so each click loads its scene through that
        // loader.
        MakeButton("ButtonSingleplayer", canvas, () => loader.LoadScene("Mapgen"));
        MakeButton("ButtonMultiplayer", canvas, () => loader.LoadScene("MultiplayerLobby"));
        MakeButton("ButtonExit", canvas, loader.ExitApplication);
    }

    private static void Mapgen()
    {
        CustomSceneLoader loader = Add<CustomSceneLoader>("CustomSceneLoader", null);
        GameObject canvas = Make("Canvas", null);
        MapgenStarter starter = Add<MapgenStarter>("MapgenStarter", canvas);
        starter.mapName = MakeInput("InputMapName", canvas, string.Empty);
        starter.sizeOfGameField = MakeInput("InputSize", canvas, ConstParameters.MAP_SIZE);
        starter.amountOfFields = MakeInput("InputAmountOfFields", canvas, ConstParameters.PMG_AMOUNT_KEYPOSITIONS);
        starter.rateGrass = MakeInput("InputRateGrass", canvas, ConstParameters.PMG_PROB_GRASS);
        starter.rateWater = MakeInput("InputRateWater", canvas, ConstParameters.PMG_PROB_WATER);
        starter.rateDesert = MakeInput("InputRateDesert", canvas, ConstParameters.PMG_PROB_DESERT);
        starter.rateMud = MakeInput("InputRateMud", canvas, ConstParameters.PMG_PROB_MUD);
        MinimapController minimap = Make("Minimap", canvas, typeof(Image), typeof(MinimapController)).GetComponent<MinimapController>();
        // The minimap reads the same InputField the generator uses for the map name.
        minimap.mapName = starter.mapName;
        starter.minimapController = minimap;
        // ButtonGenerate calls the MapgenStarter, and ButtonPlay calls the minimap's SaveMap
        // rather than loading a scene.
        MakeButton("ButtonGenerate", canvas, starter.Generate);
        MakeButton("ButtonPlay", canvas, minimap.SaveMap);
        MakeButton("ButtonBack", canvas, () => loader.LoadScene("MainMenu"));
    }

    private static void Game()
    {
        // Camera, CameraMove and PinchZoom share this object. Both camera scripts get the Camera
        // through fields set below, not by a lookup.
        GameObject mainCamera = Make("MainCamera", null, typeof(Camera), typeof(CameraMove), typeof(PinchZoom));
        Camera camera = mainCamera.GetComponent<Camera>();
        GameObject imageLoader = Make("ImageLoader", null, typeof(SpriteLoader));
        GameObject gameField = Make("GameField", null, typeof(GameFieldInitialize), typeof(GameFieldHandler), typeof(TileActionHandler), typeof(RessourceCalculator));
        CameraMove cameraMove = mainCamera.GetComponent<CameraMove>();
        cameraMove.movSpeed = 1;
        cameraMove.camera = camera;
        cameraMove.gameFieldRect = gameField.GetComponent<RectTransform>();
        mainCamera.GetComponent<PinchZoom>().camera = camera;

        // This is the tile template: a TileHandler with TileGround and TileObject children, each
        // with a SpriteRenderer.
        GameObject tile = Make("Tile", null, typeof(TileHandler));
        Make("TileGround", tile, typeof(SpriteRenderer), typeof(TileGround));
        Make("TileObject", tile, typeof(SpriteRenderer), typeof(TileObject));
        GameFieldInitialize initialize = gameField.GetComponent<GameFieldInitialize>();
        // Prefab removes the whole tree from the scene's objects, so the template's scripts are
        // never awoken, started or updated; only copies made by Instantiate run.
        initialize.tilePrefab = Engine.Prefab(tile);
        initialize.camera = camera;

        GameObject canvas = Make("Canvas", null);
        Sidebar sidebar = Add<Sidebar>("Sidebar", canvas);
        sidebar.textGold = Add<Text>("TextGold", sidebar.gameObject);
        sidebar.textWood = Add<Text>("TextWood", sidebar.gameObject);
        sidebar.textFood = Add<Text>("TextFood", sidebar.gameObject);
        sidebar.textCrystal = Add<Text>("TextCrystal", sidebar.gameObject);
        sidebar.textTicker = Add<Text>("TextTicker", sidebar.gameObject);
        sidebar.gameField = gameField;
        // RessourceCalculator is given the Sidebar's GameObject, while the Sidebar is given the
        // GameField object.
        gameField.GetComponent<RessourceCalculator>().sidebar = sidebar.gameObject;

        FrameInfoPanel infoPanel = Add<FrameInfoPanel>("FrameInfopanel", canvas);
        infoPanel.textName = Add<Text>("TextName", infoPanel.gameObject);
        infoPanel.textDescription = Add<Text>("TextDescription", infoPanel.gameObject);
        infoPanel.textGold = Add<Text>("TextGold", infoPanel.gameObject);
        infoPanel.textWood = Add<Text>("TextWood", infoPanel.gameObject);
        infoPanel.textFood = Add<Text>("TextFood", infoPanel.gameObject);
        infoPanel.textCrystal = Add<Text>("TextCrystal", infoPanel.gameObject);

        FrameUpgradePanel upgradePanel = Add<FrameUpgradePanel>("FrameUpgradePanel", canvas);
        GameObject panel = upgradePanel.gameObject;
        upgradePanel.textName = Add<Text>("TextName", panel);
        upgradePanel.textLevel = Add<Text>("TextLevel", panel);
        upgradePanel.textUpgradeCostGold = Add<Text>("TextUpgradeCostGold", panel);
        upgradePanel.textUpgradeCostWood = Add<Text>("TextUpgradeCostWood", panel);
        upgradePanel.textUpgradeCostFood = Add<Text>("TextUpgradeCostFood", panel);
        upgradePanel.textUpgradeCostCrystal = Add<Text>("TextUpgradeCostCrystal", panel);
        upgradePanel.textProductionGold = Add<Text>("TextProductionGold", panel);
        upgradePanel.textProductionWood = Add<Text>("TextProductionWood", panel);
        upgradePanel.textProductionFood = Add<Text>("TextProductionFood", panel);
        upgradePanel.textProductionCrystal = Add<Text>("TextProductionCrystal", panel);
        upgradePanel.buttonLevel = MakeButton("ButtonUpgrade", panel, null);

        GameObject element = Make("ObjListElement", null, typeof(ObjectListElement));
        Make("Background", element, typeof(Image));
        Make("Icon", element, typeof(Image));
        // White with zero alpha, so the border is invisible until something changes its colour.
        Make("Border", element, typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        ObjectList objectList = Add<ObjectList>("ObjectList", canvas);
        // Like the tile, the list element is a template taken out of the scene and handed to
        // ObjectList.
        objectList.objListElement = Engine.Prefab(element);
        objectList.objectList = new List<ConstObjects.Object>
        {
            ConstObjects.Object.Road_All, ConstObjects.Object.Townhall_01, ConstObjects.Object.House_01, ConstObjects.Object.Woodcutter_01,
            ConstObjects.Object.Wood_01, ConstObjects.Object.Mill_01, ConstObjects.Object.Wheat_01, ConstObjects.Object.Fishery_01
        };

        ModepanelController modepanel = Add<ModepanelController>("Modepanel", canvas);
        // Each mode button is stored on the ModepanelController and also wired to one of that
        // controller's own setters.
        modepanel.buttonBuild = MakeButton("ButtonBuild", modepanel.gameObject, modepanel.SetBuildingModeActive);
        modepanel.buttonDestroy = MakeButton("ButtonDestroy", modepanel.gameObject, modepanel.SetDestroyModeActive);
        modepanel.buttonInfo = MakeButton("ButtonInfo", modepanel.gameObject, modepanel.SetInfoModeActive);

        // GameFieldHandler is given the sprite loader object, the object list, the mode panel and
        // the upgrade panel built above.
        GameFieldHandler handler = gameField.GetComponent<GameFieldHandler>();
        handler.imageLoader = imageLoader;
        handler.objectList = objectList.gameObject;
        handler.modepanelController = modepanel;
        handler.frameUpgradePanel = upgradePanel;
    }

    private static void MultiplayerLobby()
    {
        CustomSceneLoader loader = Add<CustomSceneLoader>("CustomSceneLoader", null);
        MultiplayerLobbyController lobby = Add<MultiplayerLobbyController>("MultiplayerLobbyController", null);
        NetworkClientManager client = Add<NetworkClientManager>("NetworkClientManager", null);
        // The lobby and the client hold references to each other.
        lobby.clientMgr = client;
        client.lobbyController = lobby;
        client.serverAddress = "127.0.0.1";

        GameObject canvas = Make("Canvas", null);
        lobby.windowLogin = Make("WindowLogin", canvas);
        // The lobby's fields hold GameObjects, so .gameObject is taken from each created
        // component.
        lobby.inputUsername = MakeInput("InputUsername", lobby.windowLogin, string.Empty).gameObject;
        lobby.inputPassword = MakeInput("InputPassword", lobby.windowLogin, string.Empty).gameObject;
        // The login, register and search buttons get no listener here; ButtonMainMenu is the only
        // one wired in this builder.
        lobby.buttonLogin = MakeButton("ButtonLogin", lobby.windowLogin, null).gameObject;
        lobby.buttonRegister = MakeButton("ButtonRegister", lobby.windowLogin, null).gameObject;
        // PanelStats is an empty panel with only a RectTransform.
        lobby.panelStats = Make("PanelStats", canvas);
        lobby.buttonSearchGame = MakeButton("ButtonSearchGame", canvas, null).gameObject;
        lobby.buttonMainMenu = MakeButton("ButtonMainMenu", canvas, () => loader.LoadScene("MainMenu")).gameObject;
    }

    private static void Server()
    {
        Make("ServerSetup", null, typeof(ServerSetup));
        NetworkServerManager server = Add<NetworkServerManager>("NetworkServerManager", null);
        // The log Text is a child of the server manager's object.
        server.logText = Add<Text>("LogText", server.gameObject);
    }
}
