/*
 * Drives the game through Engine.Execute with the text commands a user would type (click, type,
 * set, key, mouse, wait, show), then checks the printed screen and the static Global state. The
 * constructor gives each test a random data folder under the temp path, sends engine output to a
 * StringWriter, resets the stop flag and the screen, registers the scenes and starts at MainMenu.
 * Engine, Global and the stubs keep static state, so the assembly attribute turns off parallel
 * runs to stop one test's commands and data folder from reaching another. Show clears the writer
 * before each batch, so each result holds only that batch's output. NewGame brings every game test
 * to the same started map before its own commands run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's scenes with the commands a user types, in a data folder of its own.
public class JobTests
{
    /// <summary>
    /// Menu prefixes clicks on the in-game menu canvas; Items is the build panel's category clone
    /// path, which commands index as Items[n].
    /// </summary>
    const string Menu = "click MenuCanvas/Menu/", Items = "Canvas/BuildPanel/Category(Clone)";
    readonly StringWriter screen = new();
    readonly string saves;

    public JobTests()
    {
        // A random folder keeps each test's PlayerPrefs and save files apart from other tests and
        // from the real data folder.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // The load and save screens list files from this Saves folder, so the save tests write and
        // read here.
        saves = Application.persistentDataPath + "/Saves/";
        Engine.output = screen;
        // Reset because an earlier test can leave the game stopped through the pause menu.
        Global.isStopped = false;
        // Restores the 1920 x 1080 full screen that the settings test changes; the full-screen
        // flag goes into the new folder's PlayerPrefs.
        Screen.SetResolution(1920, 1080, true);
        Scenes.Register();
        Engine.Start("MainMenu");
    }

    // Runs the commands, then shows the screen.
    string Show(params string[] commands)
    {
        // Clearing first means this result, and any later screen.ToString call, holds only this
        // batch's output.
        screen.GetStringBuilder().Clear();
        foreach (var command in commands.Append("show")) Engine.Execute(command);
        return screen.ToString();
    }

    /// <summary>
    /// Opens the new-game canvas, types the seed camp and presses Start before running the given
    /// commands.
    /// </summary>
    string NewGame(params string[] commands) =>
        Show(new[] { "click Canvas/Menu/NewGame", "type Canvas/NewGame/Seed camp", "click Canvas/NewGame/Start" }.Concat(commands).ToArray());

    [Fact]
    public void MainMenuShowsVersionOpensStorePageAndQuits()
    {
        Assert.Contains("Version \"v1.0.0\"", Show());
        // OpenURL only prints open and the address, and Quit only clears Engine.running, so the
        // test checks the writer and that flag.
        Assert.Contains("open https://store.steampowered.com/developer/calmetia", Show("click Canvas/Menu/MoreGames"));
        Show("click Canvas/Menu/Quit");
        Assert.False(Engine.running);
    }

    [Fact]
    public void EscapeReturnsToMainMenu()
    {
        foreach (var canvas in new[] { "NewGame", "Load", "Settings", "Credits" })
        {
            // Menu printed on its own indented line belongs to the main menu, which must be hidden
            // while another canvas is open and shown again after escape.
            Assert.DoesNotContain("\n  Menu\n", Show($"click Canvas/Menu/{canvas}"));
            Assert.Contains("\n  Menu\n", Show("key escape"));
        }
    }

    [Fact]
    public void SeedPreviewsTheMap()
    {
        var camp = Show("click Canvas/Menu/NewGame", "type Canvas/NewGame/Seed camp");
        // Another seed gives a different preview, and typing camp again gives back the same one.
        Assert.NotEqual(camp, Show("type Canvas/NewGame/Seed lake"));
        Assert.Equal(camp, Show("type Canvas/NewGame/Seed camp"));
        Assert.DoesNotContain("Tile", Show("type Canvas/NewGame/Seed"));
        // screen still holds the empty-seed output, since Show clears it only when it starts; an
        // empty seed shows no tiles and disables Start.
        Assert.Contains("Start [disabled]", screen.ToString());
        // Dice fills the seed with a number, possibly negative, and the preview tiles return.
        Assert.Matches(@"Seed \[-?\d+\](.|\n)*Tile", Show("click Canvas/NewGame/Dice"));
        Show("click Canvas/NewGame/Autumn", "set Canvas/NewGame/Creative true");
        // Autumn sets season 2, and the Creative toggle sets creativeMode.
        Assert.Equal(2, Global.season);
        Assert.True(Global.creativeMode);
    }

    [Fact]
    public void StartGameResetsStateAndOpensGameScene()
    {
        // A stray cash value shows that starting resets cash to 1500.
        Global.cash = 9;
        Assert.Contains("Main Camera", NewGame());
        Assert.Equal(1500f, Global.cash);
    }

    [Fact]
    public void SaveListIsNewestFirstAndDeletes()
    {
        Directory.CreateDirectory(saves);
        // The non-JSON file must be left out of the list.
        foreach (var name in new[] { "old.json", "steam_autocloud.vdf", "new.json" }) File.WriteAllText(saves + name, "");
        // Dating old.json a day back makes new.json the newest, so it must be listed first.
        File.SetLastWriteTime(saves + "old.json", System.DateTime.Now.AddDays(-1));
        var list = Show("click Canvas/Menu/Load");
        Assert.Matches("Name \"new\"(.|\n)*Name \"old\"", list);
        Assert.DoesNotContain("steam_autocloud", list);
        File.Delete(saves + "steam_autocloud.vdf");
        // Delete on the first clone removes new.json from disk and from the list; a second delete
        // leaves no files.
        Assert.DoesNotContain("Name \"new\"", Show("click Canvas/Load/Files/SaveFile(Clone)/Delete"));
        Assert.False(File.Exists(saves + "new.json"));
        Assert.Contains("NoFiles \"No save files\"", Show("click Canvas/Load/Files/SaveFile(Clone)/Delete"));
    }

    [Fact]
    public void SettingsAreAppliedAndKeptForALaterStart()
    {
        Assert.Contains("Resolution = 1920 x 1080", Show("click Canvas/Menu/Settings"));
        // Resolution index 0 picks the first stub size, 1280 x 720.
        Show("set Canvas/Settings/Resolution 0", "set Canvas/Settings/Quality 2", "set Canvas/Settings/FullScreen false", "set Canvas/Settings/Music -20");
        Assert.Equal(1280, Screen.currentResolution.width);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // PlayerPrefs reloads only when the combined path string differs from the last one, which
        // this suffix causes.
        Application.persistentDataPath += "/."; // the same folder, its settings read again by a later start
        Engine.Start("MainMenu");
        // Quality 2 reads back as Medium and FullScreen as unticked, so the settings were written
        // to disk and applied again on the reload.
        Assert.Contains("Resolution = 1280 x 720\n    Quality = Medium\n    FullScreen [ ]\n    Music = -20", Show("click Canvas/Menu/Settings"));
    }

    [Fact]
    public void BuildMenuShowsOneCategoryAtATime()
    {
        // Three Tab lines mean three categories; clicking one shows only its items.
        var shown = NewGame("click Canvas/Build");
        Assert.Equal(3, shown.Split('\n').Count(line => line.Trim() == "Tab"));
        shown = Show($"click {Items}[1]/Tab");
        Assert.Contains("Restroom(Clone)", shown);
        Assert.DoesNotContain("Tent(Clone)", shown);
        // Opening the build panel pauses the game; key 1 closes the panel and unpauses.
        Assert.True(Global.isPaused);
        Assert.DoesNotContain("BuildPanel", Show("key 1"));
        Assert.False(Global.isPaused);
    }

    /// <summary>
    /// category indexes the category clone and item names the building; info is the text as
    /// printed, with its line break shown as \n.
    /// </summary>
    [Theory]
    [InlineData(0, "Tent", "+$15 * person / hour\\nSleeps two")]
    [InlineData(0, "Shop", "Active: 09:30-21:00\\n+$20 * person / hour")]
    [InlineData(1, "Restroom", "Can service 10 people")]
    [InlineData(1, "Playground", "Increases rating ★+")]
    public void InfoPanelDescribesTheBuilding(int category, string item, string info) =>
        Assert.Contains($"Text \"{info}\"", NewGame("click Canvas/Build", $"click {Items}[{category}]/Tab", $"click {Items}[{category}]/Items/{item}(Clone)/Info"));

    [Fact]
    public void ItemDearerThanCashIsRedAndDoesNothing()
    {
        var shown = NewGame("click Canvas/Build", $"click {Items}[1]/Tab", $"click {Items}[1]/Items/Playground(Clone)");
        // Playground's $2000 is more than the 1500 starting cash, so its price is red and no
        // placement tool appears.
        Assert.Contains("Price \"$2000\" (red)", shown);
        Assert.DoesNotContain("PlacementTool", shown);
        Assert.DoesNotContain("InfoPanel", Show($"click {Items}[2]/Tab", $"click {Items}[2]/Items/Fence(Clone)/Info"));
    }

    [Fact]
    public void PlacingPaysAndRightButtonCancels()
    {
        var tent = $"click {Items}[0]/Items/Tent(Clone)";
        // Speed buttons are disabled while placing; the right button cancels without paying.
        Assert.Contains("Speed1 [disabled]", NewGame("click Canvas/Build", tent));
        Assert.DoesNotContain("PlacementTool", Show("mouse 1"));
        Assert.Equal(1500f, Global.cash);
        // A left click at screen point (1000, 600) places the tent at (4, 0, 6) and takes 200 of
        // the 1500.
        Assert.Contains("Tent(Clone) @(4, 0, 6)", Show(tent, "mouse 0 1000 600"));
        Assert.Equal(1300f, Global.cash);
        // The only building records category 0, item 0.
        Assert.Equal(new[] { 0, 0 }, Global.buildings.Single().buildingIndex);
    }

    [Fact]
    public void DestructionModeMakesAndRemovesItsTool()
    {
        // Destruction mode disables Build; a second Destroy click, or the right button, removes
        // the tool and clears the mode.
        Assert.Contains("DestructionTool(Clone)", NewGame("click Canvas/Destroy"));
        Assert.Contains("Build [disabled]", screen.ToString());
        Assert.DoesNotContain("DestructionTool", Show("click Canvas/Destroy"));
        Assert.DoesNotContain("DestructionTool", Show("click Canvas/Destroy", "mouse 1"));
        Assert.False(Global.destructionMode);
    }

    [Fact]
    public void ParcelViewMovesTheCameraAndBack()
    {
        // wait 1 gives the camera time to reach the parcel view; the right button brings it back
        // to (0, 10, 0).
        Assert.Contains("Main Camera @(0, 180, 6)", NewGame("click Canvas/Parcels", "wait 1"));
        Assert.Contains("Main Camera @(0, 10, 0)", Show("mouse 1", "wait 1"));
    }

    [Fact]
    public void GateAndSpeedButtons()
    {
        // The gate shows red while the park is closed; Speed3 sets timeFlow to 3.
        Assert.Contains("Gate (red)", NewGame("click Canvas/Gate", "click Canvas/Speed3"));
        Assert.True(Global.isClosed);
        Assert.Equal(3, Global.timeFlow);
        Assert.Contains("Gate\n", Show("click Canvas/Gate"));
    }

    [Fact]
    public void EscapeFreezesAndStepsBackThroughTheMenu()
    {
        // Escape stops the game and opens MenuPage; each further escape steps back one page, from
        // Settings to MenuPage and then out, restarting time.
        Assert.Contains("Build [disabled]", NewGame("key escape", Menu + "MenuPage/Settings"));
        Assert.Contains("MenuPage", Show("key escape"));
        Assert.True(Global.isStopped);
        Assert.DoesNotContain("MenuPage", Show("key escape"));
        Assert.False(Global.isStopped);
        Show("key escape", Menu + "MenuPage/Resume");
        Assert.False(Global.isStopped);
    }

    [Fact]
    public void SaveOverwriteReturnToTitleAndLoad()
    {
        // Places one tent at the current mouse position, then key 1 closes the build panel.
        NewGame("click Canvas/Build", $"click {Items}[0]/Items/Tent(Clone)", "mouse 0", "key 1");
        // Save stays disabled while hasPlaced is false.
        Global.hasPlaced = false;
        Assert.Contains("Save [disabled]", Show("key escape"));
        Global.hasPlaced = true;
        var name = "type MenuCanvas/Menu/SavePage/NameScreen/Name";
        Show("wait 0.02", Menu + "MenuPage/Save", Menu + "SavePage/Files/NewSave(Clone)", name + " lot1");
        // Typing no text empties the name, which disables Save.
        Assert.Contains("Save [disabled]", Show(name));
        Show(name + " lot1", Menu + "SavePage/NameScreen/Save");
        // The file keeps the 1300 left after the tent.
        Assert.Contains("\"cash\": 1300.0", File.ReadAllText(saves + "lot1.json"));
        Global.cash = 7;
        // Choosing the existing lot1 and confirming the overwrite prompt writes the new cash.
        Show(Menu + "SavePage/Files/SaveFile(Clone)", Menu + "SavePage/OverwritePrompt/Yes");
        Assert.Contains("\"cash\": 7.0", File.ReadAllText(saves + "lot1.json"));
        // Returning to the title clears the game, as the empty seed and empty building list show.
        Assert.Contains("Seed []", Show("key escape", Menu + "MenuPage/Title", Menu + "TitlePrompt/Yes", "click Canvas/Menu/NewGame"));
        Assert.Empty(Global.buildings);
        Assert.False(Global.isStopped);
        // Loading lot1 opens the game scene with its saved cash and one building, and leaves the
        // game running.
        Assert.Contains("Main Camera", Show("key escape", "click Canvas/Menu/Load", "click Canvas/Load/Files/SaveFile(Clone)"));
        Assert.False(Global.isStopped);
        Assert.Equal(7f, Global.cash);
        Assert.Single(Global.buildings);
    }

    [Fact]
    public void DepartureNotificationMovesTheCameraThenGoes()
    {
        // The notification moves the camera to (20, 10, 30) within a second and is gone after six
        // more.
        Assert.Contains("Main Camera @(20, 10, 30)", NewGame("click Canvas/Notification", "wait 1"));
        Assert.DoesNotContain("Notification", Show("wait 6"));
    }
}
