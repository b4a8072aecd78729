// Stand-in for UnityEngine's Animator, ParticleSystem, AudioSource and AudioClip (the engine is not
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
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => values[name] = value;
        /// <summary>
        /// Stays true until it is set again, since nothing here consumes triggers the way Unity's
        /// state machine does.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool playOnAwake { get; set; } = true;
        public bool isEmitting => playing;

        // Plays whenever its object becomes active, when playOnAwake is set.
        internal override void EngineOn(bool on) { if (!on) playing = false; else if (playOnAwake) playing = true; }

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => p.playing = true);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => p.playing = false);
        public void Clear(bool withChildren) { }
        void Each(bool children, System.Action<ParticleSystem> f)
        {
            if (!children) f(this);
            else foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Does nothing at all here, whereas Unity creates a temporary object with an AudioSource
        /// that plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }
}
