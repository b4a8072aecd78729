// Stand-in for UnityEngine's Animator, ParticleSystem, AudioSource, AudioClip and AudioListener (the engine is not
// available here): they keep parameters and play state, nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        internal override void Cloned() => values = new Dictionary<string, object>(values);

        public float speed { get; set; } = 1;
        T Get<T>(string n) => values.TryGetValue(n, out var v) && v is T t ? t : default;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetTrigger(string name) => values[name] = true;
        public void ResetTrigger(string name) => values[name] = false;
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5;
        public bool isPlaying => playing;
        public bool isEmitting => playing;
        public bool isStopped => !playing;

        // Plays whenever its object becomes active, when playOnAwake is set.
        internal override void EngineOn(bool on) { if (!on) playing = false; else if (playOnAwake) playing = true; }

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => p.playing = true);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => p.playing = false);
        public void Clear() { }
        public void Clear(bool withChildren) { }
        void Each(bool children, System.Action<ParticleSystem> f)
        {
            if (!children) f(this);
            else foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
        }
    }

    public class AudioClip : Object
    {
        public float length => 0;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => playing && isActiveAndEnabled;
        public void Play() { playing = true; Played(clip); }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Played(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => Played(clip);
        static void Played(AudioClip c) { if (c != null) Host.Sounds.Add(c.name); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}
