// Stand-in for the Unity engine's UI and event parts and for TextMesh Pro, with only the members
// that the game's scripts and the example's scene call. It draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        private readonly List<Action<T>> listeners = new();

        public void AddListener(Action<T> call) => listeners.Add(call);

        public void Invoke(T value) => listeners.ForEach(l => l(value));
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
