// Starts the game as Unity would: builds level 0, runs the player loop and plays through the menus and a race
// as a user would, printing what the player sees. Ends with 0 once the race is over, with 1 if it isn't in time.
using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;
using ZENVOVIK;

public static class Program
{
    /// <summary>
    /// After this many frames without the race ending, Main gives up and returns 1.
    /// </summary>
    const int FRAME_BOUND = 20000;
    static readonly string[] HUD_TEXTS = { "ActualLapsScore", "ActualCarPositionScore", "ActualDistanceToNextTarget", "ActualDamageLevel", "ActualEarnedCash", "ActualCarSpeed", "WrongWay" };
    static readonly string[] LEVEL_NAMES = { "boot", "title", "input and difficulty", "garage", "track selection" };

    public static int Main()
    {
        // Once this is set, every later level load builds its objects through Levels.Build; level
        // 0 is built directly here.
        Application.levelBuilder = Levels.Build;
        Levels.Build(0);
        // Starting at -1 makes the first frame count as a level change, so level 0 gets printed.
        int level = -1;
        bool played = false;
        for (int frame = 1; frame <= FRAME_BOUND; frame++)
        {
            if (Application.loadedLevel != level)
            {
                level = Application.loadedLevel;
                played = false;
                // Levels from 5 up are tracks, numbered from 0, so level 6 prints "track 1".
                System.Console.WriteLine("Level " + level + " loaded: " + (level < 5 ? LEVEL_NAMES[level] : "track " + (level - 5)));
            }
            PlayerLoop.RunFrame();
            if (level >= 5)
            {
                Drive();
                if (frame % 50 == 0)
                {
                    // Every 50th frame prints the HUD texts of the objects that can be found.
                    System.Console.WriteLine(string.Join(" | ", HUD_TEXTS.Where(name => GameObject.Find(name)).Select(Shown)));
                }
                // The race-over position score turns up only when the race is over, and the run
                // then ends with 0.
                if (GameObject.Find("RaceOverRacePosition"))
                {
                    System.Console.WriteLine("Race over: " + Shown("RaceOverRacePosition") + " | " + Shown("RaceOverActualCash") + " | " + Shown("RaceOverTotalCash"));
                    return 0;
                }
            }
            else if (!played && level > 0 && !GameObject.Find("LoadingBG"))
            {
                played = true;
                Play(level);
            }
        }
        System.Console.WriteLine("The race is not over after " + FRAME_BOUND + " frames");
        return 1;
    }

    static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static void Play(int level)
    {
        if (level == 2)
        {
            // Each selection moves one step to the right before the choices are printed.
            Find<InputSelectionManager>().ToRight();
            Find<DifficultySelectionManager>().ToRight();
            System.Console.WriteLine("Chosen input " + GameConfiguration.SELECTED_INPUT_INDEX + ", difficulty " + GameConfiguration.SELECTED_DIFFICULTY_INDEX);
        }
        else if (level == 3)
        {
            System.Console.WriteLine("Chosen car " + GameConfigurationExtended.SELECTED_CAR_INDEX + (CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarControllerIsLocked() ? " (locked)" : ""));
        }
        else if (level == 4)
        {
            System.Console.WriteLine("Chosen track " + GameConfigurationExtended.SELECTED_SCENE_INDEX);
        }
        System.Console.WriteLine("Continue");
        Find<ContinueButton>().OnClick();
    }

    // Steers the player's car toward its next waypoint through the input axes.
    static void Drive()
    {
        CarController car = CarManagerExtended.CAR_MANAGER_EXTENDED.GetActualCarController();
        // The vector to the target is turned into the car's own frame, where x points right and z
        // forward.
        Vector3 direction = Quaternion.Inverse(car.transform.rotation) * (car.GetComponent<CarStats>().GetNextTarget().position - car.transform.position);
        // Same steering as CarAIControl: a target 15 degrees to the right gives 0.5, and 30
        // degrees or more gives full lock.
        CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp(Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg / 30f, -1f, 1f));
        // The accelerator stays fully pressed.
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
    }
}
