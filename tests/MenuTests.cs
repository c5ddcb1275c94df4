using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENVOVIK;

public class MenuTests
{
    [Fact]
    public void BootFadesTheLoadingScreenAndContinueAndBackWalkTheLevelsIntoTheChosenTrack()
    {
        Game.Start(0);
        CartoonImage2D loading = GameObject.Find("LoadingBG").GetComponent<CartoonImage2D>();
        AudioSource music = Game.Find<SceneConnector>().GetComponent<AudioSource>();
        // Level 0 is still loaded after these frames. Level 1 appears on the next frame, with the
        // loading image fully faded in.
        Game.Frames(3);
        Assert.Equal(0, Application.loadedLevel);
        Game.Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, loading.GetFading());
        // By 150 frames later the loading image is hidden and the menu music plays.
        Game.Frames(150);
        Assert.False(loading.gameObject.activeSelf);
        Assert.True(music.enabled);
        // Each continue goes one level up, from 1 to 4, and Back goes one down.
        Game.Continue();
        Game.Continue();
        Game.Continue();
        Assert.Equal(4, Application.loadedLevel);
        Game.Back();
        Assert.Equal(3, Application.loadedLevel);
        Game.Continue();
        // Track 1 starts locked, so it is unlocked before selecting it. The race is level 6, and
        // the menu music stops there.
        SceneSelectionManager.SCENE_SELECTION_MANAGER.UnlockStageByIndex(1);
        SceneSelectionManager.SCENE_SELECTION_MANAGER.ToRight();
        Game.Continue();
        Assert.Equal(6, Application.loadedLevel);
        Assert.False(music.enabled);
        // Escape pauses the race, so Back is available; it leads to level 1, with the loading
        // image fully shown again.
        Input.PressKey(KeyCode.Escape);
        Game.Frames(1);
        Game.Back();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, loading.GetFading());
    }

    [Fact]
    public void ReloadSceneLoadsTheLevelAgainAndLowQualityForces800Pixels()
    {
        Game.Start(0);
        Game.Frames(5);
        ContinueButton titleButton = Game.Find<ContinueButton>();
        // Low quality set after the start only takes effect on the reload. The reload gives a
        // width of 800 and a new button, and the old button, now destroyed, tests false.
        GameConfiguration.LOW_QUALITY_MODE = true;
        CrossPlatformInputManager.SetButtonDown("ReloadScene");
        Game.Frames(5);
        Assert.Equal(800, Screen.width);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(titleButton);
        Assert.True(Game.Find<ContinueButton>());
    }

    [Fact]
    public void InputAndDifficultySelectionsWrapRoundAndSetTheConfiguration()
    {
        Game.Start(2);
        Game.Frames(1);
        InputSelectionManager input = Game.Find<InputSelectionManager>();
        DifficultySelectionManager difficulty = Game.Find<DifficultySelectionManager>();
        // Both selections wrap. Left from 0 gives input 2 and difficulty 5, and right from there
        // gives 0 again.
        input.ToLeft();
        Assert.Equal(2, GameConfiguration.SELECTED_INPUT_INDEX);
        input.ToRight();
        Assert.Equal(0, GameConfiguration.SELECTED_INPUT_INDEX);
        difficulty.ToLeft();
        Assert.Equal(5, GameConfiguration.SELECTED_DIFFICULTY_INDEX);
        difficulty.ToRight();
        Assert.Equal(0, GameConfiguration.SELECTED_DIFFICULTY_INDEX);
        // Changing the selection plays the first child sound.
        Assert.True(input.GetComponentsInChildren<AudioSource>()[0].isPlaying);
    }

    [Fact]
    public void TrackSelectionShowsTheChosenTrackDarkensALockedOneAndReadsTheFacebookButton()
    {
        Game.Start(4);
        Game.Frames(1);
        SceneSelectionManager manager = SceneSelectionManager.SCENE_SELECTION_MANAGER;
        Image shown = GameObject.Find("ActualSelectedScene").GetComponent<Image>();
        Assert.Same(manager.selectableSceneList[0], shown.sprite);
        Assert.True(GameObject.Find("ContinueButton"));
        Assert.Null(GameObject.Find("LockedTrack"));
        manager.ToRight();
        Game.Frames(1);
        Assert.Same(manager.selectableSceneList[1], shown.sprite);
        // A locked track is shrunk and darkened to red 0.25. It hides Continue and shows the lock
        // and Facebook buttons.
        Assert.True(shown.transform.localScale.x < 1f);
        Assert.Equal(0.25f, shown.color.r);
        Assert.Null(GameObject.Find("ContinueButton"));
        Assert.True(GameObject.Find("LockedTrack") && GameObject.Find("FacebookButton"));
        manager.UnlockStageByIndex(1);
        // Saved() reads from disk, so unlocking writes the save at once.
        Assert.Equal(1, Game.Saved().listOfUnlockedTracks[1]);
        Game.Frames(1);
        Assert.Equal(1f, shown.color.r);
        Assert.True(GameObject.Find("ContinueButton"));
        manager.ToRight();
        // Right from track 1 wraps back to 0.
        Assert.Equal(0, GameConfigurationExtended.SELECTED_SCENE_INDEX);
        Assert.False(manager.GetFacebookButtonPressed());
        CrossPlatformInputManager.SetButtonDown("ShareOnFacebook");
        Game.Frames(1);
        // The share flag is set for one frame only.
        Assert.True(manager.GetFacebookButtonPressed());
        Game.Frames(1);
        Assert.False(manager.GetFacebookButtonPressed());
    }

    [Fact]
    public void GarageShowsTheChosenCarLockedUntilBoughtAndItsCameraLoops()
    {
        Game.Start(3);
        CarController[] cars = Game.Cars();
        Game.Frames(2);
        CarSelectionManager selection = Game.Find<CarSelectionManager>();
        MeshRenderer body = cars[1].GetComponentsInChildren<MeshRenderer>()[0];
        Material paint = body.material;
        Assert.Equal(new[] { true, false, false }, cars.Select(car => car.gameObject.activeSelf));
        // The moved car goes back to x 0 when the selection leaves it.
        cars[0].transform.position = new Vector3(5f, 0f, 0f);
        selection.ToRight();
        Game.Frames(1);
        Assert.Equal(new[] { false, true, false }, cars.Select(car => car.gameObject.activeSelf));
        Assert.Equal(0f, cars[0].transform.position.x);
        Assert.Same(CarManagerExtended.CAR_MANAGER_EXTENDED.LockedObjectMaterial, body.material);
        // 700 cash minus the 500 paid leaves 200, and the save is written at once.
        ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash = 700;
        CrossPlatformInputManager.SetButtonDown("UnlockCar");
        Game.Frames(1);
        CrossPlatformInputManager.SetButtonUp("UnlockCar");
        Game.Frames(1);
        Assert.Same(paint, body.material);
        Assert.Equal(200, Game.Saved().actualTotalCash);
        Assert.Equal(1, ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars[1]);
        // Two lefts from car 1 wrap round to car 2.
        selection.ToLeft();
        selection.ToLeft();
        Assert.Equal(2, GameConfigurationExtended.SELECTED_CAR_INDEX);

        Transform camera = Game.Find<GarageCamera>().transform;
        Vector3 start = camera.localPosition;
        Game.Frames(1);
        // The camera moves every frame and keeps facing its parent. After 150 frames it is back at
        // its start, so it loops.
        Assert.True(Vector3.Distance(start, camera.localPosition) > 0.01f);
        Assert.True(Vector3.Dot(camera.forward, (camera.parent.position - camera.position).normalized) > 0.99f);
        Game.Frames(149);
        Assert.True(Vector3.Distance(start, camera.localPosition) < 0.001f);
    }

    [Fact]
    public void ShortTextFilesGetDefaultPricesAndNamesAndFreeCarsUnlock()
    {
        Game.Start(3);
        CarController[] cars = Game.Cars();
        CarManagerExtended manager = Game.Find<CarManagerExtended>();
        // Two lines for three cars. The missing third price becomes 999999, and a price of 0
        // unlocks car 1 for free.
        manager.priceTextFile = new TextAsset("500\n0");
        manager.nameTextFile = new TextAsset("ZED\nZED");
        Game.Frames(1);
        Assert.Equal(new[] { 500, 0, 999999 }, cars.Select(car => { GameConfigurationExtended.SELECTED_CAR_INDEX = car.index; return manager.GetActualCarControllerPrice(); }));
        Assert.Equal(new[] { 1, 1, 0 }, ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedCars.Take(3));
        string[] names = cars.Select(car => car.GetComponent<ObjectNamer>().nameToShow).ToArray();
        // Both names read ZED, yet all three differ, so at least two come from the default list.
        Assert.Equal(3, names.Distinct().Count());
        Assert.All(names, name => Assert.Contains(name, new[] { "ZED", "ROCKET", "COMET", "BOLT", "NOVA", "SUPERB", "DR WHO", "SUPERMAN", "SPIDER PORK", "SPOCK", "DASH", "MR CHICKEN", "BANE", "MAD MAX" }));
    }

    [Fact]
    public void ProgressOutlivesARestartAndANewSaveHasTheFirstCarAndTrack()
    {
        Game.Start(0);
        Game.Frames(1);
        ConfigSaver.Parameters parameters = ConfigSaver.CONFIG_SAVER.parameters;
        // A new save unlocks only the first car and track, with 0 cash.
        Assert.Equal(new[] { 1, 0 }, parameters.listOfUnlockedCars.Take(2));
        Assert.Equal(new[] { 1, 0 }, parameters.listOfUnlockedTracks.Take(2));
        Assert.Equal(0, parameters.actualTotalCash);
        parameters.actualTotalCash = 1234;
        parameters.listOfUnlockedCars[2] = 1;
        parameters.listOfUnlockedTracks[1] = 1;
        ConfigSaver.CONFIG_SAVER.SaveConfig();
        // The data path is kept, so the same save file is read back after the restart.
        PlayerLoop.Reset();
        ConfigSaver.CONFIG_SAVER = null;
        Levels.Build(0);
        Game.Frames(1);
        parameters = ConfigSaver.CONFIG_SAVER.parameters;
        Assert.Equal(1234, parameters.actualTotalCash);
        Assert.Equal(new[] { 1, 0, 1 }, parameters.listOfUnlockedCars.Take(3));
        Assert.Equal(new[] { 1, 1 }, parameters.listOfUnlockedTracks.Take(2));
    }
}
