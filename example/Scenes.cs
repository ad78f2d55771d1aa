// The start: registers the scenes MainMenu and GameScene, builds in code the objects, prefabs and
// assets that each holds, wired as the scenes wire them, and hands standard input to the engine.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each scene is a method that builds its objects through the helpers at the bottom: Ui makes a
/// RectTransform object under a parent, Prefab takes one out of the scene, and the two Button forms
/// wire a click to an action or to a method of a script placed beside the button.
/// </summary>
public static class Scenes
{
    // The placeables catalogue: categories of shop items with the BuildingAction of each building.
    const string catalogue = @"[
        [{ name: 'Tent', cost: 200, action: { hourlyIncome: 15, infoText: 'Sleeps two' } },
         { name: 'Shop', cost: 400, action: { startMinutes: 570, endMinutes: 1260, hourlyIncome: 20 } }],
        [{ name: 'Restroom', cost: 300, action: { hourlyRestroomCapacity: 10 } },
         { name: 'Playground', cost: 2000, action: { increaseRating: true, infoText: 'Fun for kids' } }],
        [{ name: 'Fence', cost: 50 }]]";

    public static void Main(string[] args)
    {
        // The path is set before any scene is built.
        if (args.Length > 0) Application.persistentDataPath = args[0];
        // Registration must come first: Start looks the scene up by name, and an unregistered name
        // throws there.
        Register();
        Engine.Start("MainMenu");
        // Blocks, reading commands one a line, until input ends or the quit command stops the
        // engine.
        Engine.Run(Console.In);
    }

    public static void Register()
    {
        Application.version = typeof(Scenes).Assembly.GetName().Version.ToString(3);
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("GameScene", GameScene);
        Engine.commands["state"] = () =>
        {
            // Each public static field of Global prints as name = JSON, e.g. cash = 1500.0 at the
            // start, from parcelPrice 500 plus 1000.
            foreach (var field in typeof(Global).GetFields()) Engine.output.WriteLine($"{field.Name} = {JsonConvert.SerializeObject(field.GetValue(null))}");
        };
    }

    static void MainMenu()
    {
        var canvas = Ui("Canvas", null);
        // ScreenSwitcher is handed each page through its fields, assigned inline as the pages are
        // made.
        var switcher = canvas.AddComponent<ScreenSwitcher>();
        var menu = switcher.mainMenu = Ui("Menu", canvas);
        // Every page but the menu starts inactive; Open shows one page and hides the menu.
        var newGame = switcher.newGame = Ui("NewGame", canvas, false);
        Button("NewGame", menu, Open(newGame, menu));
        Button("Load", menu, Open(switcher.load = Ui("Load", canvas, false), menu));
        Button("Settings", menu, Open(switcher.settings = Ui("Settings", canvas, false), menu));
        Button("Credits", menu, Open(switcher.credits = Ui("Credits", canvas, false), menu));
        // The generic Button puts the script and a Button on one object; the lambda names the
        // method of that script which a click calls.
        Button<MoreGamesURL>("MoreGames", menu, more => more.OpenSteamPage);
        Button<QuitGame>("Quit", menu, quit => quit.Quit);
        Ui<TMP_Text>("Version", menu).gameObject.AddComponent<ApplicationVersion>();

        var seed = Ui<TMP_InputField>("Seed", newGame);
        var seedSetter = seed.gameObject.AddComponent<SeedSetter>();
        // The lambda drops the new text, so SetSeed is called with no argument on every change.
        seed.onValueChanged.AddListener(_ => seedSetter.SetSeed());
        Button("Dice", newGame, seedSetter.GenerateSeed);
        seedSetter.mapPreview = Ui<TerrainGenerationManager>("MapPreview", newGame).gameObject;
        var setSeason = newGame.AddComponent<SetSeason>();
        string[] seasons = { "Spring", "Summer", "Autumn", "Winter" };
        for (int i = 0; i < seasons.Length; i++)
        {
            // A copy per pass, so each lambda keeps its own season, 0 for Spring to 3 for Winter;
            // capturing i would give every button 4, its value after the loop.
            int season = i;
            Button(seasons[i], newGame, () => setSeason.SelectedSeason(season));
        }
        var creative = Ui<Toggle>("Creative", newGame);
        creative.onValueChanged.AddListener(creative.gameObject.AddComponent<ToggleCreativeMode>().CreativeModeToggle);
        seedSetter.startButton = Button<NewGame>("Start", newGame, start => start.StartGame).gameObject;

        // The load page lists saves with isSaving false and no camera, unlike the save list of
        // GameScene.
        SaveList(switcher.load, false, null);
        Settings(switcher.settings);
    }

    static void GameScene()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // Height 10 above the origin, the same as the default of Global.cameraPosition.
        camera.transform.position = new Vector3(0, 10, 0);
        var canvas = Ui("Canvas", null);

        var buildPanel = Ui("BuildPanel", canvas);
        // The generic Button returns the script, so buildPanel is set on ToggleBuildMode in the
        // same expression.
        Button<ToggleBuildMode>("Build", canvas, mode => mode.Toggle).buildPanel = buildPanel;
        var buildManager = buildPanel.AddComponent<BuildManager>();
        // BuildManager's buildPanel field gets a Category prefab, not the BuildPanel object; the
        // Items, Tab and Icon children below are built into that prefab.
        buildManager.buildPanel = Prefab("Category");
        Ui("Items", buildManager.buildPanel);
        Ui<Image>("Icon", Ui<Button>("Tab", buildManager.buildPanel).gameObject);
        buildManager.buildingsList = Catalogue();
        Button<ToggleDestructionMode>("Destroy", canvas, mode => mode.Toggle).destructionTool = Engine.Prefab(new GameObject("DestructionTool"));
        Button<ToggleParcelMode>("Parcels", canvas, mode => mode.Toggle).playerCamera = camera;
        var gate = Button<ToggleCloseGate>("Gate", canvas, gate => gate.ToggleClosed).gameObject;
        gate.AddComponent<Image>();
        gate.AddComponent<InactiveInPlacementMode>();
        for (int speed = 1; speed <= 3; speed++)
        {
            var timeFlow = Button<SetTimeFlow>($"Speed{speed}", canvas, flow => flow.SetFlowTime);
            // Buttons Speed1 to Speed3 set timeFlow 1 to 3, and each also gets
            // InactiveInPlacementMode.
            timeFlow.timeFlow = speed;
            timeFlow.gameObject.AddComponent<InactiveInPlacementMode>();
        }

        // After the mode buttons, so that Esc leaves parcel view before it opens the menu.
        var switcher = Ui<MenuSwitcher>("MenuCanvas", null);
        // The in-game menu starts inactive under its own root canvas; each page below opens from
        // menuPage and hides it.
        var gameMenu = switcher.gameMenu = Ui("Menu", switcher.gameObject, false);
        var menuPage = switcher.menuPage = Ui("MenuPage", gameMenu);
        Button("Resume", menuPage, switcher.ResumeGame);
        Button("Save", menuPage, Open(switcher.savePage = Ui("SavePage", gameMenu, false), menuPage)).gameObject.AddComponent<CanSave>();
        Button("Load", menuPage, Open(switcher.loadPage = Ui("LoadPage", gameMenu, false), menuPage));
        Button("Settings", menuPage, Open(switcher.settingsPage = Ui("SettingsPage", gameMenu, false), menuPage));
        Button("Title", menuPage, Open(switcher.titlePrompt = Ui("TitlePrompt", gameMenu, false), menuPage));
        Button("Quit", menuPage, Open(switcher.quitPrompt = Ui("QuitPrompt", gameMenu, false), menuPage));

        // The save list is returned so the name screen and overwrite prompt can be hung on it; it
        // gets the camera, with isSaving true.
        var saveList = SaveList(switcher.savePage, true, camera);
        var nameScreen = saveList.saveNameScreen = Ui("NameScreen", switcher.savePage, false);
        var saveName = Ui<TMP_InputField>("Name", nameScreen);
        var createNewSave = saveName.gameObject.AddComponent<CreateNewSave>();
        // As with the seed, the text is dropped and SetName is called with none.
        saveName.onValueChanged.AddListener(_ => createNewSave.SetName());
        var save = Ui<SaveLoad>("Save", nameScreen);
        // With the camera set, SaveLoad.Save stores the camera's position and turn in
        // Global.cameraPosition before writing.
        save.PlayerCamera = camera;
        createNewSave.saveButton = SaveButton(save, save.ExecuteAction, saveList, nameScreen);
        var overwrite = (saveList.overwriteConfirm = Ui("OverwritePrompt", switcher.savePage, false)).AddComponent<OverwriteSave>();
        // The Yes button calls Overwrite, then refreshes the list and hides the prompt.
        overwrite.saveButton = SaveButton(Ui<SaveLoad>("Yes", overwrite.gameObject), overwrite.Overwrite, saveList, saveList.overwriteConfirm);
        SaveList(switcher.loadPage, false, null);
        Settings(switcher.settingsPage);
        Button<ReturnToMainMenu>("Yes", switcher.titlePrompt, title => title.TitleScreen);
        Button<QuitGame>("Yes", switcher.quitPrompt, quit => quit.Quit);

        // Left by a departing client.
        var notification = Button<NotificationDeparture>("Notification", canvas, departure => departure.MoveToPosition);
        notification.playerCamera = camera;
        // The camera and this position are handed to the notification's script, whose
        // MoveToPosition a click calls.
        notification.position = new Vector3(20, 10, 30);
        Ui<Text>("Text", notification.gameObject).text = "A client has left";
    }

    static PlaceablesLists Catalogue()
    {
        // One PlacementTool prefab serves every shop item; PlacementMode is added after Prefab, so
        // its Awake, which sets Global.placementMode, waits until a copy is made.
        var placementTool = Engine.Prefab(new GameObject("PlacementTool"));
        placementTool.AddComponent<PlacementMode>();
        var lists = new PlaceablesLists { categories = new() };
        // Each inner array is one category: Tent and Shop, Restroom and Playground, then Fence
        // alone.
        foreach (JArray items in JArray.Parse(catalogue))
        {
            var category = new PlaceablesLists.Category { icon = new Sprite(), placeables = new() };
            foreach (var item in items)
            {
                var shopItem = Prefab((string)item["name"]);
                var spawner = shopItem.AddComponent<InstantiateOnClick>();
                // Newtonsoft sets those members of the item whose names match members of the
                // spawner and by default ignores the rest.
                JsonConvert.PopulateObject(item.ToString(), spawner);
                spawner.placementTool = placementTool;
                spawner.isBuilding = true;
                // The spawned prefab is a second object out of the scene, named after the item.
                spawner.prefab = Engine.Prefab(new GameObject(shopItem.name));
                // Only items with an action get a BuildingAction, so Fence's prefab has none;
                // Shop's 570 and 1260 minutes make its hours 9:30 to 21:00.
                if (item["action"] != null) JsonConvert.PopulateObject(item["action"].ToString(), spawner.prefab.AddComponent<BuildingAction>());
                shopItem.AddComponent<Button>().onClick.AddListener(spawner.Spawn);
                Ui<Text>("Price", shopItem);
                var info = shopItem.AddComponent<DisplayBuildingInfo>();
                Button("Info", shopItem, info.showPanel);
                info.displayText = Ui<Text>("Text", info.infoPanel = Ui("InfoPanel", shopItem));
                category.placeables.Add(shopItem);
            }
            lists.categories.Add(category);
        }
        return lists;
    }

    // The save files of the Saves folder as buttons, with "no files" beside them when there are none.
    static GetSaveFiles SaveList(GameObject page, bool isSaving, GameObject playerCamera)
    {
        // GetSaveFiles is given the empty-list note and the two button prefabs made here.
        var saveFiles = Ui<GetSaveFiles>("Files", page);
        saveFiles.isSaving = isSaving;
        saveFiles.playerCamera = playerCamera;
        (saveFiles.noFiles = Ui("NoFiles", page)).AddComponent<Text>().text = "No save files";
        saveFiles.newSavePrefab = Prefab("NewSave");
        saveFiles.newSavePrefab.AddComponent<Button>();
        // The SaveFile prefab carries a Button, a SaveLoad and Time, Name and Delete children.
        var saveFile = saveFiles.buttonPrefab = Prefab("SaveFile");
        saveFile.AddComponent<Button>();
        saveFile.AddComponent<SaveLoad>();
        Ui<Text>("Time", saveFile);
        Ui<Text>("Name", saveFile);
        Ui<Button>("Delete", saveFile);
        return saveFiles;
    }

    // A save button: saves, shows the new list and closes its screen.
    static GameObject SaveButton(SaveLoad saveLoad, UnityAction save, GetSaveFiles saveList, GameObject screen)
    {
        var button = saveLoad.gameObject.AddComponent<Button>();
        // Listeners run in the order added, so the file is written before the list is read again,
        // and the screen closes last.
        button.onClick.AddListener(save);
        button.onClick.AddListener(saveList.GetFileList);
        button.onClick.AddListener(() => screen.SetActive(false));
        return saveLoad.gameObject;
    }

    static void Settings(GameObject page)
    {
        var settings = page.AddComponent<SettingsSetter>();
        settings.audioMixer = new AudioMixer();
        (settings.resolutionDropdown = Ui<Dropdown>("Resolution", page)).onValueChanged.AddListener(settings.SetResolution);
        (settings.qualityDropdown = Ui<Dropdown>("Quality", page)).onValueChanged.AddListener(settings.SetQuality);
        // The dropdown's int value indexes these six names, so a set command with 2 picks Medium.
        settings.qualityDropdown.options.AddRange(new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
        (settings.fullScreen = Ui<Toggle>("FullScreen", page)).onValueChanged.AddListener(settings.ToggleFullscreen);
        (settings.musicVolume = Ui<Slider>("Music", page)).onValueChanged.AddListener(settings.MusicVolume);
        (settings.soundVolume = Ui<Slider>("Sounds", page)).onValueChanged.AddListener(settings.SoundVolume);
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        var obj = new GameObject(name, typeof(RectTransform));
        if (parent) obj.transform.SetParent(parent.transform, false);
        obj.SetActive(active);
        return obj;
    }

    static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component => Ui(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Built as a root, then taken out of the scene, so none of its scripts run.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Prefab(Ui(name, null));

    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        var button = Ui<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    // A button with its script, the click calling it.
    static T Button<T>(string name, GameObject parent, Func<T, UnityAction> onClick) where T : Component
    {
        var script = Ui<T>(name, parent);
        // onClick(script) picks the method once, at build time, and the Button shares the script's
        // object.
        script.gameObject.AddComponent<Button>().onClick.AddListener(onClick(script));
        return script;
    }

    static UnityAction Open(GameObject page, GameObject from) => () =>
    {
        page.SetActive(true);
        from.SetActive(false);
    };
}
