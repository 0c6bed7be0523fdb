using UnityEngine;

/// <summary>
/// If you have to perform some action when a room transition starts (like loading/unloading some levels) or when it finishes, this is the example for you! :)
/// </summary>
public class RoomsEventsExample : MonoBehaviour
{
	public void StartedRoomTransition(int currentRoom, int previousRoom)
	{
        // Do stuff when a room transition has started
        Debug.Log(string.Format("Started Room Transition - Current Room:{0} - Previous Room:{1}", currentRoom, previousRoom));
	}
    public void FinishedRoomTransition(int currentRoom, int previousRoom)
    {
        // Do stuff when a room transition has finished
        Debug.Log(string.Format("Finished Room Transition - Current Room:{0} - Previous Room:{1}", currentRoom, previousRoom));
    }
}
