// Stand-in for the A* Pathfinding Project (Pathfinding): no graph is scanned; a Seeker's path runs
// straight from the start to the end, and its callback comes at once.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        public bool IsDone() { return true; }

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Path p = new Path { vectorPath = { start, end } };
            callback?.Invoke(p);
            return p;
        }
    }
}
