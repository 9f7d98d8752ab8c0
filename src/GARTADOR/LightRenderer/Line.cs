/*
 * Draws each light segment as a two-point Unity LineRenderer and reuses renderers through a free
 * list and an in-use list. Next moves a renderer from the free list to the in-use list, or creates
 * a child object when none is free. Clear hides every in-use line and returns it to the free list.
 */
using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Models;

namespace GARTADOR.LightRenderer
{
	public class Line : MonoBehaviour, ILightRenderer
	{
		public Material material;
		List<LineRenderer> renderers = new List<LineRenderer> ();
		List<LineRenderer> inuse = new List<LineRenderer> ();
		float dist;
		
		LineRenderer Next ()
		{
			// Only newly created renderers get the material here; reused ones keep the material
			// they already have.
			if (renderers.Count == 0) {
				GameObject go = new GameObject ("renderer_" + (renderers.Count + inuse.Count + 1));
				go.transform.parent = transform;
				var line = go.AddComponent<LineRenderer> ();
				inuse.Add (line);
				line.material = material;
				return line;
			} else {
				LineRenderer next = renderers [0];
				renderers.RemoveAt (0);
				inuse.Add (next);
				return next;
			}
		}
		
		public void Draw (LightSegment segment)
		{
			var line = Next ();
			
			line.startColor = segment.color;
			line.endColor = segment.color;
			
			line.startWidth = segment.startWidth;
			line.endWidth = segment.endWidth;
			
			var poss = new List<Vector3> { segment.start, segment.end };
			
			line.numPositions = poss.Count;
			line.SetPositions (poss.ToArray ());
		}
		
		public void Clear ()
		{
			foreach (var line in inuse) {
				// Zero positions hides the line without destroying it, so Next can hand it out
				// again.
				line.numPositions = 0;
				renderers.Add (line);
			}
			
			inuse.Clear ();
		}
		
		public void SetDistanceTravelled (float dist)
		{
			this.dist = dist;
		}
	}
}
