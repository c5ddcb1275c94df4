// Stand-in for the Unity engine's player loop, levels, time, input and screen. RunFrame, PressKey,
// Application.levelBuilder and Reset are the host's part, not Unity API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerLoop {
        // One frame: Awake and OnEnable of new behaviours, Start, FixedUpdate and physics, Update, then a level load.
        public static void RunFrame() {
            Time.frameCount++;
            Input.NextFrame();
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList()).Count > 0) {
                foreach (MonoBehaviour behaviour in fresh) {
                    if (behaviour.awoken || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                    if (behaviour.live) behaviour.Send("OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.live && !behaviour.started) {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            // One FixedUpdate and physics step run per frame, unlike Unity, which runs as many
            // fixed steps as real time demands.
            if (Time.timeScale > 0f) {
                Send("FixedUpdate");
                Physics.Step();
            }
            Send("Update");
            Application.EndFrame();
        }

        // Ends the game: every object is destroyed, kept ones too.
        public static void Reset() {
            foreach (GameObject g in GameObject.all.Where(g => !g.transform.parent).ToList()) g.Destroy();
            Time.timeScale = 1f;
        }

        internal static List<MonoBehaviour> Behaviours() {
            return GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(string message) {
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.live && behaviour.started) behaviour.Send(message);
            }
        }
    }

    public static class Application {
        public static int loadedLevel;
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Unity gives each application its own folder, while this stub uses the shared temp
        /// folder.
        /// </summary>
        public static string persistentDataPath = Path.GetTempPath();
        public static Action<int> levelBuilder;
        static int levelToLoad = -1;

        public static void LoadLevel(int index) { levelToLoad = index; }

        internal static void EndFrame() {
            if (levelToLoad < 0) return;
            foreach (GameObject g in GameObject.all.Where(g => !g.transform.parent && !g.kept).ToList()) g.Destroy();
            loadedLevel = levelToLoad;
            levelToLoad = -1;
            levelBuilder?.Invoke(loadedLevel);
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        /// <summary>
        /// This is fixed at 0.02 seconds times timeScale, whereas in Unity deltaTime follows the
        /// real length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static int frameCount;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) { pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame() {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }

    public static class Screen {
        public static int width = 1024, height = 576;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
