/*
 * In the editor, draws white lines joining this object's descendant transforms in hierarchy order,
 * with a small wire sphere at each joined point.
 */
using UnityEngine;
using System.Collections.Generic;
public class Resetpoints: MonoBehaviour
{
	List<Transform> path;
	private Color rayColor = Color.white;
	
	void OnDrawGizmos()
	{
		Gizmos.color = rayColor;
		Transform[] path_objs = GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform path_obj in path_objs)
		{
			if (path_obj != transform)
				path.Add(path_obj);
		}




		for (int i = 0; i < path.Count; i++)
		{
			Vector3 position = path[i].position;
			// Index 0 has no predecessor, so the first point gets neither a line nor a sphere.
			if (i > 0)
			{
				Vector3 previous = path[i - 1].position;
				Gizmos.DrawLine(previous, position);
				Gizmos.DrawWireSphere(position, 0.1f);
			}
		}
	}
	

}
