// A plain stand-in for the Unity engine: events, UI components, scenes and the audio mixer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new();

        // A copy whose listeners on the copied objects call their copies.
        internal UnityEventBase Clone(Dictionary<Object, Object> copies)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(call => call.Target is Object target && copies.TryGetValue(target, out var copied)
                ? Delegate.CreateDelegate(call.GetType(), copied, call.Method) : call).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new();
    }

    // A field whose value, set to a new one, fires onValueChanged.
    public class ValueField<T> : Selectable
    {
        protected T current;
        public UnityEvent<T> onValueChanged = new();

        protected void Change(T value)
        {
            if (Equals(current, value)) return;
            current = value;
            onValueChanged.Invoke(value);
        }
    }

    public class Toggle : ValueField<bool>
    {
        public bool isOn { get => current; set => Change(value); }
    }

    public class Slider : ValueField<float>
    {
        /// <summary>
        /// Takes any value unclamped, where Unity keeps it within the slider's minValue and
        /// maxValue.
        /// </summary>
        public float value { get => current; set => Change(value); }
    }

    public class Dropdown : ValueField<int>
    {
        public List<string> options = new();

        // Stays within the options.
        public int value { get => current; set => Change(Math.Max(0, Math.Min(value, options.Count - 1))); }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        /// <summary>
        /// Does nothing, where Unity redraws the caption to show the selected option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.UI.ValueField<string>
    {
        public TMP_InputField() => current = "";

        public string text { get => current; set => Change(value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.loading = sceneName;
    }
}

namespace UnityEngine.Audio
{
    // Plays no sound: it takes the values that the game sets.
    public class AudioMixer : Object
    {
        /// <summary>
        /// Ignores both arguments and always returns true, where Unity returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) => true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
