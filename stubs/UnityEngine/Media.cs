// Stand-in of Unity's drawing, sound and UI types with no screen or audio device: Sprite, SpriteRenderer, Animator,
// AudioSource, Image, Slider, TextMeshPro's text, input field and dropdown, and URP's Light2D.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer { public Sprite sprite; }

    /// <summary>Keeps the parameters it is given, readable by name.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        internal override void AfterClone() => parameters = new Dictionary<string, object>(parameters);
        public override string ToString() =>
            string.Join(" ", parameters.Select(p => p.Key + "=" + (p.Value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : p.Value.ToString())));
    }

    /// <summary>No audio device: a clip played prints its name.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => EngineHost.Print("sound: " + (clip == null ? "none" : clip.name));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>Clamped between minValue and maxValue; onValueChanged fires when it changes.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = value < min ? min : value > max ? max : value;
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TMP_InputField : Behaviour { public string text = ""; }
    public class TMP_Dropdown : Behaviour { public int value; }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour { public Color color = Color.white; }
}
