/*
 * Timeline track holding camera-target clips. When the graph builds its mixer, it first gives each
 * clip asset a reference to its TimelineClip, then creates the mixer that applies the actions.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackColor(1f, 0f, 0.3403339f)]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        // Some code needed to override the default clip name with the new one
        foreach (var clip in GetClips())
        {
        	PC2DAddOrRemoveCameraTargetClip cameraTargetClip = clip.asset as PC2DAddOrRemoveCameraTargetClip;
            if (cameraTargetClip != null)
            {
                // The clip's CreatePlayable copies this reference into each behaviour, which reads
                // it for ClipStartTime and the display name; the as-cast skips assets of other
                // types.
                cameraTargetClip.ClipReference = clip;
            }
        }

        return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create(graph, inputCount);
    }  
}
