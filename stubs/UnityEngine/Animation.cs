// Stand-in for Unity's Animation, AnimationState, Animator and ParticleSystem: play state on the virtual clock (clips are placeholders of length 0 unless set).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimationBlendMode
    {
        Blend = 0,
        Additive = 1
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1
    }

    public sealed class AnimationState
    {
        internal Animation m_owner;
        internal bool m_playing;
        WrapMode m_wrapMode;

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get { return m_playing; } set { m_playing = value; if (value && m_owner != null) Runtime.StartTicking(m_owner); } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public WrapMode wrapMode
        {
            get { return m_wrapMode != WrapMode.Default ? m_wrapMode : (clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : (m_owner != null ? m_owner.wrapMode : WrapMode.Once)); }
            set { m_wrapMode = value; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : 0f; }
            set { speed = value * length; }
        }

        /// <summary>
        /// Empty, so the mask is ignored and the state animates the whole object. In Unity, the
        /// state then drives only the given transform, plus its children when recursive.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        readonly Queue<string> m_queued = new Queue<string>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        // Clips are art and never shipped: a state named anything exists on first use, with a placeholder clip.
        AnimationState State(string name)
        {
            foreach (AnimationState s in m_states) if (s.name == name) return s;
            AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            AnimationState st = new AnimationState { name = name, clip = c, m_owner = this };
            m_states.Add(st);
            return st;
        }

        string DefaultName { get { return clip != null ? clip.name : (m_states.Count > 0 ? m_states[0].name : "Take 001"); } }

        /// <summary>
        /// An unknown name creates a state here, unlike Unity, whose indexer returns null for a
        /// state that does not exist.
        /// </summary>
        public AnimationState this[string name] { get { return name == null ? null : State(name); } }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_states) if (s.m_playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in m_states) if (s.name == name) return s.m_playing;
            return false;
        }

        public bool Play() { return Play(DefaultName, PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return Play(DefaultName, mode); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        /// <summary>
        /// Returns true for every non-null name, since State creates missing states; Unity returns
        /// false when no such animation exists.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            if (animation == null) return false;
            AnimationState st = State(animation);
            foreach (AnimationState s in m_states)
            {
                if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) { s.m_playing = false; s.time = 0f; }
            }
            st.m_playing = true;
            Runtime.StartTicking(this);
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        /// <summary>
        /// Blend and CrossFade ignore weight and fade length and switch at once through Play, which
        /// also stops the other states on that layer. Unity fades over time, and its Blend leaves
        /// other states playing.
        /// </summary>
        public void Blend(string animation) { Play(animation); }
        public void Blend(string animation, float targetWeight) { Play(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            AnimationState st = State(animation);
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else m_queued.Enqueue(animation);
            return st;
        }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }

        public void Stop()
        {
            m_queued.Clear();
            foreach (AnimationState s in m_states) { s.m_playing = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            foreach (AnimationState s in m_states) if (s.name == name) { s.m_playing = false; s.time = 0f; }
        }

        public void Rewind() { foreach (AnimationState s in m_states) s.time = 0f; }
        public void Rewind(string name) { foreach (AnimationState s in m_states) if (s.name == name) s.time = 0f; }
        /// <summary>
        /// Empty in this stub, whereas Unity samples the current states onto the object at once.
        /// </summary>
        public void Sample() { }

        public AnimationClip GetClip(string name) { return name == null ? null : State(name).clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState st = State(newName);
            st.clip = clip;
        }

        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }
        public void RemoveClip(AnimationClip clip) { m_states.RemoveAll(s => s.clip == clip); }
        public int GetClipCount() { return m_states.Count; }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

        internal override void OnEngineActivate()
        {
            if (playAutomatically && clip != null && enabled) Play(clip.name);
        }

        internal override bool EngineTick(float dt)
        {
            if (!enabled || gameObject == null || !gameObject.activeInHierarchy) return isPlaying;
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.m_playing) continue;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong) continue;
                if (w == WrapMode.ClampForever) { if (s.time > s.length) s.time = s.length; continue; }
                if (s.speed >= 0f ? s.time >= s.length : s.time <= 0f) { s.m_playing = false; s.time = 0f; }
            }
            if (!isPlaying && m_queued.Count > 0) Play(m_queued.Dequeue());
            return isPlaying;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_nameHash;
        internal float m_length;
        internal float m_normalizedTime;
        internal float m_speed;

        public bool IsName(string name) { return Animator.StringToHash(name) == m_nameHash; }
        /// <summary>
        /// Tags, tagHash, loop and speedMultiplier are fixed values here rather than read from the
        /// state, as Unity does.
        /// </summary>
        public bool IsTag(string tag) { return false; }
        public int fullPathHash { get { return m_nameHash; } }
        public int nameHash { get { return m_nameHash; } }
        public int shortNameHash { get { return m_nameHash; } }
        public int tagHash { get { return 0; } }
        public float length { get { return m_length; } }
        public float normalizedTime { get { return m_normalizedTime; } }
        public float speed { get { return m_speed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return false; } }
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        string m_state = "";
        float m_normalizedTime;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool isInitialized { get { return true; } }
        public int layerCount { get { return 1; } }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = 17;
                foreach (char c in name ?? "") h = h * 31 + c;
                return h;
            }
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        /// <summary>
        /// The layer is ignored and one current state is kept for the whole Animator, unlike Unity,
        /// which plays states per layer.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName ?? "";
            if (!float.IsNegativeInfinity(normalizedTime)) m_normalizedTime = normalizedTime;
            else m_normalizedTime = 0f;
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // Length is always 0, and normalizedTime stays where Play set it because this Animator
            // has no tick. In Unity both come from the playing clip, and the time advances.
            return new AnimatorStateInfo { m_nameHash = StringToHash(m_state), m_length = 0f, m_normalizedTime = m_normalizedTime, m_speed = speed };
        }

        /// <summary>
        /// Nothing here consumes a trigger, so it stays set until ResetTrigger; Unity clears it
        /// when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { m_params[name] = true; }
        public void ResetTrigger(string name) { m_params.Remove(name); }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { object v; return m_params.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { object v; return m_params.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public float GetFloat(string name) { object v; return m_params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void Rebind() { }
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        bool m_playing;
        bool m_paused;

        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float time { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public float gravityModifier { get; set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public int particleCount { get { return 0; } }
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public bool isStopped { get { return !m_playing; } }
        public bool isEmitting { get { return m_playing && !m_paused; } }

        IEnumerable<ParticleSystem> Tree(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Tree(withChildren))
            {
                if (!ps.m_playing) ps.time = 0f;
                ps.m_playing = true;
                ps.m_paused = false;
                Runtime.StartTicking(ps);
            }
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem ps in Tree(withChildren)) { ps.m_playing = false; ps.m_paused = false; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem ps in Tree(withChildren)) ps.m_paused = true; }
        /// <summary>
        /// Clear and Emit do nothing, and particleCount is always 0.
        /// </summary>
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { time += t; }
        public void Simulate(float t, bool withChildren) { time += t; }
        public void Simulate(float t, bool withChildren, bool restart) { if (restart) time = 0f; time += t; }
        public void Emit(int count) { }
        /// <summary>
        /// Reports only the play flag and ignores withChildren, while Unity also counts particles
        /// that are still alive.
        /// </summary>
        public bool IsAlive() { return m_playing; }
        public bool IsAlive(bool withChildren) { return m_playing; }

        internal override void OnEngineActivate()
        {
            if (playOnAwake) { time = 0f; m_playing = true; m_paused = false; Runtime.StartTicking(this); }
        }

        internal override bool EngineTick(float dt)
        {
            if (!m_playing) return false;
            if (m_paused || gameObject == null || !gameObject.activeInHierarchy) return true;
            time += dt * playbackSpeed;
            if (!loop && time >= startDelay + duration + startLifetime) { m_playing = false; return false; }
            if (loop && time >= duration) time -= duration;
            return true;
        }
    }
}
