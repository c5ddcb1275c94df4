using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENVOVIK;

public class RaceTests
{
    [Fact]
    public void RaceCountsDownThenCarsDriveWithTheHudAndEndsAfterTheLaps()
    {
        Game.Start(5);
        CarController[] cars = Game.Cars();
        // At frame 75 the countdown shows 3, and driving is still locked.
        Game.Frames(75);
        Assert.True(GameObject.Find("StartIndicator_3") && GameObject.Find("sound_3"));
        Assert.False(cars[0].driveAllowed);
        Game.Frames(200);
        Assert.Null(GameObject.Find("sound_go"));
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        Game.Frames(50);
        Assert.All(cars, car => Assert.True(car.driveAllowed && car.CurrentSpeed > 10f));
        // The player car has no AI and no visible name label. The AI cars have both.
        Assert.Equal(new[] { false, true, true }, cars.Select(car => car.GetComponent<CarAIControl>().enabled));
        Assert.Equal(new[] { false, true, true }, cars.Select(car => BasicFunctions.GetTransformInChildsByName(car.transform, "ObjectNamer").gameObject.activeSelf));
        Assert.All(cars, car => Assert.Same(CarManagerExtended.CAR_MANAGER_EXTENDED.objectNamerFontMaterial, BasicFunctions.GetTransformInChildsByName(car.transform, "ObjectNamer").GetComponent<MeshRenderer>().material));
        // The vertical speed set here is left unchanged by the next frame.
        cars[0].GetComponent<Rigidbody>().velocity += new Vector3(0f, -5f, 0f);
        Game.Frames(1);
        Assert.Equal(-5f, cars[0].GetComponent<Rigidbody>().velocity.y);
        Assert.Equal("Lap 0/2", Game.Shown("ActualLapsScore"));
        Assert.Matches(@"^[1-3]/3$", Game.Shown("ActualCarPositionScore"));
        Assert.Matches(@"^\d+ m$", Game.Shown("ActualDistanceToNextTarget"));
        Assert.Matches(@"^\d+%$", Game.Shown("ActualDamageLevel"));
        Assert.Equal("0$", Game.Shown("ActualEarnedCash"));
        Assert.Matches(@"^[1-9]\d+ MPH$", Game.Shown("ActualCarSpeed"));
        Assert.Same(cars[0], Game.Find<RaceCamera>().carController);
        Assert.True(Vector3.Distance(Camera.main.transform.position, cars[0].transform.position) < 10f);
        // Two full laps end the race. The AI takes over the player car, no cash has been won and
        // time keeps running.
        cars[0].GetComponent<CarStats>().numWayPointsPassed = 2 * Levels.WAY_POINT_COUNT;
        Game.Frames(1);
        Assert.True(cars[0].GetComponent<CarAIControl>().enabled);
        Assert.Matches(@"^[1-3]st$", Game.Shown("RaceOverRacePosition"));
        Assert.Equal("Race Cash 0$", Game.Shown("RaceOverActualCash"));
        Assert.Equal("Total Cash 0$", Game.Shown("RaceOverTotalCash"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameObject.Find("BackButton"));
        Assert.Null(GameObject.Find("ContinueButton"));
    }

    [Fact]
    public void PositionsRankWaypointsThenDistanceAndTheRaceEndsAfterTheCountdownAndTheLaps()
    {
        Game.Start(5);
        CarController[] cars = Game.Cars();
        Game.Frames(1);
        CarManagerExtended manager = CarManagerExtended.CAR_MANAGER_EXTENDED;
        // Rank goes by waypoints passed first, then by distance to the next one. Car 0 sits 10
        // above it and car 1 sits 20 above, so with 14 each they come 2nd and 3rd, behind car 2 on
        // 15.
        int[] passed = { 14, 14, 15 };
        for (int index = 0; index < cars.Length; index++)
        {
            cars[index].GetComponent<CarStats>().numWayPointsPassed = passed[index];
            cars[index].transform.position = manager.wayPointList[passed[index] % Levels.WAY_POINT_COUNT].position + new Vector3(0f, 10f * (index + 1), 0f);
        }
        Assert.Equal(new[] { 2, 3, 1 }, cars.Select(car => { GameConfigurationExtended.SELECTED_CAR_INDEX = car.index; return manager.GetActualCarRacePosition(); }));
        GameConfigurationExtended.SELECTED_CAR_INDEX = 0;
        // With 14 waypoints passed the lap counter reads 1.
        Assert.Equal(1, manager.GetActualCarLapsCounter());
        // Two laps before the countdown ends do not end the race. After it ends, one waypoint
        // short is still not enough.
        cars[0].GetComponent<CarStats>().numWayPointsPassed = 2 * Levels.WAY_POINT_COUNT;
        Assert.False(manager.GetRaceOver());
        Game.Frames(260);
        cars[0].GetComponent<CarStats>().numWayPointsPassed = 2 * Levels.WAY_POINT_COUNT - 1;
        Assert.False(manager.GetRaceOver());
        cars[0].GetComponent<CarStats>().numWayPointsPassed = 2 * Levels.WAY_POINT_COUNT;
        Assert.True(manager.GetRaceOver());
    }

    [Fact]
    public void WrongWayShowsAfterTwoSecondsGoingAwayFromTheNextWaypoint()
    {
        Game.Start(5);
        Game.Frames(260);
        // Reversing shows no warning at 50 frames, but it has appeared by 125.
        CrossPlatformInputManager.SetAxis("Vertical", -1f);
        Game.Frames(50);
        Assert.Null(GameObject.Find("WrongWay"));
        Game.Frames(75);
        Assert.True(GameObject.Find("WrongWay"));
    }

    [Fact]
    public void ACollisionDamagesBothCarsByItsSpeedUpTo100()
    {
        Game.Start(5);
        CarController[] cars = Game.Cars();
        Game.Frames(1);
        // Car 1 starts 2.5 behind at speed 30, so the hit next frame gives both cars about 30
        // damage. The third car is untouched.
        cars[1].transform.position = cars[0].transform.position - new Vector3(2.5f, 0f, 0f);
        cars[1].GetComponent<Rigidbody>().velocity = new Vector3(30f, 0f, 0f);
        Game.Frames(1);
        Assert.InRange(cars[0].GetDamageLevel(), 29f, 30f);
        Assert.Equal(cars[0].GetDamageLevel(), cars[1].GetDamageLevel());
        Assert.Equal(0f, cars[2].GetDamageLevel());
        cars[1].transform.position = cars[0].transform.position - new Vector3(9f, 0f, 0f);
        // A hit at 200 is capped at 100 damage.
        cars[1].GetComponent<Rigidbody>().velocity = new Vector3(200f, 0f, 0f);
        Game.Frames(2);
        Assert.Equal(100f, cars[0].GetDamageLevel());
        Assert.Equal("100%", Game.Shown("ActualDamageLevel"));
    }

    [Fact]
    public void AiPaceRisesWithTheDifficultyAndAnOpenCircuitAiStopsAfterTheLastWaypoint()
    {
        Game.Start(5);
        CarController[] cars = Game.Cars();
        Game.Frames(260);
        // Past the last waypoint, an AI on an open circuit stops.
        cars[2].GetComponent<CarAIControl>().closedCircuitsAI = false;
        cars[2].GetComponent<CarStats>().numWayPointsPassed = Levels.WAY_POINT_COUNT;
        Game.Frames(250);
        // At difficulty 0 the AI settles near 40, and at difficulty 5 near 80.
        Assert.InRange(cars[1].CurrentSpeed, 39f, 41f);
        Assert.Equal(0f, cars[2].CurrentSpeed);
        GameConfiguration.SELECTED_DIFFICULTY_INDEX = 5;
        Game.Frames(250);
        Assert.InRange(cars[1].CurrentSpeed, 79f, 81f);
        Assert.True(cars[1].GetComponent<CarStats>().numWayPointsPassed > 3);
    }

    [Fact]
    public void CashGiversPayOnlyThePlayersCarAndComeBackAfterEachLap()
    {
        Game.Start(5);
        CarController[] cars = Game.Cars();
        Game.Frames(1);
        CashGiver[] givers = Object.FindObjectsOfType(typeof(CashGiver)).Cast<CashGiver>().ToArray();
        // An AI car takes a cash giver away without paying. The player car earns 100, and this is
        // saved at once.
        cars[1].transform.position = givers[0].transform.position;
        Game.Frames(1);
        Assert.False(givers[0].gameObject.activeSelf);
        Assert.Equal(0, CarManagerExtended.CAR_MANAGER_EXTENDED.actualEarnedCash);
        cars[0].transform.position = givers[1].transform.position;
        Game.Frames(1);
        Assert.False(givers[1].gameObject.activeSelf);
        Assert.Equal(100, CarManagerExtended.CAR_MANAGER_EXTENDED.actualEarnedCash);
        Assert.Equal(100, Game.Saved().actualTotalCash);
        // A completed lap brings every taken giver back.
        cars[0].GetComponent<CarStats>().numWayPointsPassed = Levels.WAY_POINT_COUNT;
        cars[0].transform.position = cars[1].transform.position = Vector3.zero;
        Game.Frames(2);
        Assert.All(givers, giver => Assert.True(giver.gameObject.activeSelf));
    }

    [Fact]
    public void EscapeOrThePauseButtonPausesAndContinueResumes()
    {
        Game.Start(0);
        Game.Frames(4);
        // Four continues lead from level 1 to the race.
        for (int level = 2; level <= 5; level++)
        {
            Game.Continue();
        }
        Blur blur = Camera.main.GetComponent<Blur>();
        Input.PressKey(KeyCode.Escape);
        Game.Frames(1);
        // Pausing stops time, enables the blur and hides the driving controls.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(blur.enabled);
        Assert.True(GameObject.Find("PauseBG").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("ContinueButton") && GameObject.Find("BackButton"));
        Assert.Null(GameObject.Find("InputButtons") ?? GameObject.Find("SteeringButtons") ?? GameObject.Find("InGameContainer"));
        Game.Continue();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(blur.enabled);
        Assert.True(GameObject.Find("InputButtons") && GameObject.Find("SteeringButtons"));
        Assert.Null(GameObject.Find("ContinueButton"));
        // With input 1 the Pause button also pauses, Escape resumes, and the steering buttons stay
        // hidden.
        GameConfiguration.SELECTED_INPUT_INDEX = 1;
        CrossPlatformInputManager.SetButtonDown("Pause");
        Game.Frames(2);
        CrossPlatformInputManager.SetButtonUp("Pause");
        Assert.Equal(0f, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        Game.Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("SteeringButtons"));
    }
}
