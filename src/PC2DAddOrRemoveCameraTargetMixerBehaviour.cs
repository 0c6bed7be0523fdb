/*
 * Each frame, fires a clip's add-or-remove camera-target action once when timeline time crosses
 * that clip's start. It compares this frame's root time with the time stored from the previous
 * frame.
 */
using UnityEngine;
using UnityEngine.Playables;
using Com.LuisPedroFonseca.ProCamera2D;

public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{	
    private float _currentTime;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
    	var numberOfInputs = playable.GetInputCount();        
    	var time = (float)playable.GetGraph().GetRootPlayable(0).GetTime();

		for (int i = 0; i < numberOfInputs; i++)
		{
			var inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i);			
			PC2DAddOrRemoveCameraTargetBehaviour input = inputPlayable.GetBehaviour();				

			// Fires only on the crossing frame and only in Play mode. With a clip at 2.0, a
			// previous time of 1.95 and a current time of 2.02, it fires; on the next frame 2.02 >
			// 2.0, so it does not. _currentTime starts at 0, so a clip at 0 fires once time passes
			// 0, and jumping back before a start lets that clip fire again.
			if (Application.isPlaying && _currentTime <= input.ClipStartTime && time > input.ClipStartTime)
        	{        		
        		// Do your action here
        		if (input.action == PC2DAddOrRemoveCameraTarget.Add)
        				ProCamera2D.Instance.AddCameraTarget(input.cameraTarget);
    			else
					ProCamera2D.Instance.RemoveCameraTarget(input.cameraTarget);
        	}
		}

    	_currentTime = time;
    }
}
