// Stand-in for the Unity engine's audio and animation: they keep their state and make no sound or picture.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Avatar : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool playing;

        /// <summary>
        /// Stays true until Stop, even past the clip's end, unlike Unity.
        /// </summary>
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
