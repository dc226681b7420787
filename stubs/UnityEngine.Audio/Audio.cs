// Stand-in for Unity's audio mixer: a level set is kept and written to the device log.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            Engine.Device($"mixer {name} {value}");
            return true;
        }

        public bool GetFloat(string name, out float value) => levels.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
    }
}
