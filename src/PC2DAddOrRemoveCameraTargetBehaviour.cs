/*
 * Holds one clip's runtime settings: the Transform to add or remove as a camera target, and which
 * of the two actions to take. ClipStartTime reads the clip reference the track assigns, and
 * OnGraphStart relabels that clip from the action.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
	public TimelineClip ClipReference { get; set; }
	public float ClipStartTime { get { return (float)ClipReference.start; } }

	public Transform cameraTarget;

	public PC2DAddOrRemoveCameraTarget action;        

    public override void OnGraphStart(Playable playable)
    {
    	ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.Add ? "Add Camera Target" : "Remove Camera Target";

        base.OnGraphStart(playable);
    }
}
