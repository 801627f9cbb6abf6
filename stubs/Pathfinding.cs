// A stand-in for the Pathfinding library's Seeker and Path, not the library itself. The stand-in world
// has no obstacle graph, so the path found runs straight from the start to the end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public List<Vector3> vectorPath;
		public bool error;
	}

	public class Seeker : MonoBehaviour
	{
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			var path = new Path { vectorPath = new List<Vector3> { start, end } };
			callback(path);
			return path;
		}
	}
}
