/*
 * Timeline clip asset that, for each graph, builds a behaviour from the serialized template and
 * passes on the track-assigned clip reference and the resolved scene Transform.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset
{
	public TimelineClip ClipReference { get; set; }
	/// <summary>
	/// None means these clips cannot blend, loop or extrapolate.
	/// </summary>
	public ClipCaps clipCaps { get { return ClipCaps.None; } }       

	public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();        
	public ExposedReference<Transform> cameraTarget;

	public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
	{
		// Create clones the template, so each graph gets its own behaviour. The Transform is an
		// ExposedReference because an asset cannot hold a scene object directly, and it is
		// resolved here.
		var playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
		var clone = playable.GetBehaviour();
		clone.ClipReference = ClipReference;
		clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
		return playable;
	}            
}
