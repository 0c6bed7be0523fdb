// Stand-in for the ProCamera2D camera asset: only the camera's target list and the rooms' current
// index that the scripts use. Nothing is drawn and no room transition runs here.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public static ProCamera2D Instance => FindObjectOfType<ProCamera2D>();

        public List<Transform> CameraTargets = new List<Transform>();
        public void AddCameraTarget(Transform targetTransform) => CameraTargets.Add(targetTransform);
        public void RemoveCameraTarget(Transform targetTransform) => CameraTargets.Remove(targetTransform);
    }

    public class ProCamera2DRooms : MonoBehaviour
    {
        // The host sets the room the camera is in.
        public int CurrentRoomIndex;
    }
}
