// Stand-in for the Unity engine's Playables and Timeline (UnityEngine.Playables, UnityEngine.Timeline):
// a track's graph of one mixer fed by its clips, played by a PlayableDirector on game time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
        internal PlayableBehaviour Copy() => (PlayableBehaviour)MemberwiseClone();
    }

    public struct FrameData { }

    public abstract class PlayableAsset : Object
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public T defaultValue;
        public T Resolve(IExposedPropertyTable resolver) => resolver.GetReferenceValue(exposedName, out _) as T ?? defaultValue;
    }

    internal class Node
    {
        public readonly List<Playable> inputs = new List<Playable>();
        public PlayableGraph graph;
        public PlayableBehaviour behaviour;
        public double time;
    }

    public struct Playable
    {
        internal Node node;
        public int GetInputCount() => node.inputs.Count;
        public Playable GetInput(int inputIndex) => node.inputs[inputIndex];
        public PlayableGraph GetGraph() => node.graph;
        public double GetTime() => node.time;
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Node node;

        /// <summary>
        /// inputCount is ignored here and inputs are added only by the director's Start, while
        /// Unity creates that many empty inputs.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) =>
            new ScriptPlayable<T> { node = new Node { graph = graph, behaviour = new T() } };

        // The playable runs a copy of the template.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) =>
            new ScriptPlayable<T> { node = new Node { graph = graph, behaviour = template.Copy() } };

        public T GetBehaviour() => (T)node.behaviour;
        public static implicit operator Playable(ScriptPlayable<T> p) => new Playable { node = p.node };
        public static explicit operator ScriptPlayable<T>(Playable p) => new ScriptPlayable<T> { node = p.node };
    }

    public class PlayableGraph
    {
        internal IExposedPropertyTable resolver;
        internal Playable root;
        public IExposedPropertyTable GetResolver() => resolver;
        /// <summary>
        /// The index is ignored, because the graph here has one root, the track mixer.
        /// </summary>
        public Playable GetRootPlayable(int index) => root;
    }

    // Plays a track: at start it builds the graph, then each frame advances the time and lets the
    // mixer process it. Exposed references resolve to the values set here.
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        public PlayableAsset playableAsset;
        public double time;
        readonly Dictionary<string, Object> references = new Dictionary<string, Object>();
        Playable mixer;

        public void SetReferenceValue(string id, Object value) => references[id] = value;

        public Object GetReferenceValue(string id, out bool idValid)
        {
            idValid = references.TryGetValue(id, out var value);
            return value;
        }

        void Start()
        {
            var graph = new PlayableGraph { resolver = this };
            var track = (Timeline.TrackAsset)playableAsset;
            var clips = track.GetClips().ToList();
            graph.root = mixer = track.CreateTrackMixer(graph, gameObject, clips.Count);
            foreach (var clip in clips) mixer.node.inputs.Add(((PlayableAsset)clip.asset).CreatePlayable(graph, gameObject));
            foreach (var p in mixer.node.inputs.Prepend(mixer)) p.node.behaviour.OnGraphStart(p);
        }

        void Update()
        {
            time += Time.deltaTime;
            mixer.node.time = time;
            // Only the mixer gets ProcessFrame and a time here; the clip playables' time stays 0,
            // and clip start values are never read, while in Unity each clip plays only within its
            // own span.
            mixer.node.behaviour.ProcessFrame(mixer, new FrameData(), null);
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public enum ClipCaps { None }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public double start;
        public string displayName;
        public Object asset;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => clips;

        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var clip = new TimelineClip { asset = new T() };
            clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) =>
            ScriptPlayable<PlayableBehaviour>.Create(graph, inputCount);

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => CreateTrackMixer(graph, owner, clips.Count);
    }

    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipAssetType) { }
    }
}
