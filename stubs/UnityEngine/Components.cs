// Stand-in for the Unity engine's data-only parts: cameras, lights, renderers, assets, shaders, audio and animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        /// <summary>
        /// Returns any enabled camera, whatever its tag, unlike Unity, which returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled); } }
    }

    public class Light : Behaviour { }

    public class Renderer : Behaviour {
        public Material material;
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
    }

    public class MeshRenderer : Renderer { }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component {
        public string text;
        public Font font;
    }

    public class Font : Object { }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Shader : Object {
        static HashSet<string> keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public class AudioSource : Behaviour {
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never goes back to false, unlike Unity, where it turns false once the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class Animation : Behaviour {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string clip] { get { return states.TryGetValue(clip, out AnimationState state) ? state : states[clip] = new AnimationState(); } }
    }

    public class AnimationState {
        public float speed = 1f;
    }

    public class ExecuteInEditMode : Attribute { }

    public class RequireComponent : Attribute {
        internal Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.Rendering {
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour {
        public string text;
    }
}
