// Stand-in for the Unity engine's drawing and sound components: they hold their values and draw
// nothing (the example prints them); a sound played is a line of the device log.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out int v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play() => Engine.Device("sound " + name);
    }

    public class PropertyAttribute : System.Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : System.Attribute
    {
    }
}
