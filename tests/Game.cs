using System.IO;
using System.Linq;
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZENVOVIK;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game at a level as the host does, with the example's level builder, fresh static state and no save.
static class Game
{
    /// <summary>
    /// Static fields outlive a test, so each start resets them; the assembly turns off parallel
    /// test runs for the same reason.
    /// </summary>
    public static void Start(int level)
    {
        PlayerLoop.Reset();
        ConfigSaver.CONFIG_SAVER = null;
        GameConfiguration.LOW_QUALITY_MODE = false;
        GameConfiguration.SELECTED_DIFFICULTY_INDEX = GameConfiguration.SELECTED_INPUT_INDEX = 0;
        GameConfigurationExtended.SELECTED_CAR_INDEX = GameConfigurationExtended.SELECTED_SCENE_INDEX = 0;
        GameConfigurationExtended.PAUSE_MODE = false;
        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        // A fresh temp folder per start means no save file exists yet, so every test begins with a
        // new save.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.levelBuilder = Levels.Build;
        Application.LoadLevel(level);
        // One frame runs so the loaded level has been through a frame before the test looks at it.
        PlayerLoop.RunFrame();
    }

    public static void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            PlayerLoop.RunFrame();
        }
    }

    public static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    public static CarController[] Cars()
    {
        // Sorted by index so that cars[0] is always the car with index 0, whatever order the
        // search returns.
        return Object.FindObjectsOfType(typeof(CarController)).Cast<CarController>().OrderBy(car => car.index).ToArray();
    }

    public static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static ConfigSaver.Parameters Saved()
    {
        // Clearing the singleton makes LoadIfNotExists read the file again, so this returns what
        // was written to disk, not the values held in memory.
        ConfigSaver.CONFIG_SAVER = null;
        ConfigSaver.LoadIfNotExists();
        return ConfigSaver.CONFIG_SAVER.parameters;
    }

    public static void Continue()
    {
        Find<ContinueButton>().OnClick();
        // Five frames give the level change started by the click time to finish.
        Frames(5);
    }

    public static void Back()
    {
        Find<BackButton>().OnClick();
        Frames(5);
    }
}
