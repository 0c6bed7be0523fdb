// Stand-in for the A* Pathfinding destination setter: a component that can be enabled, and no path
// finding.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour { }
}
