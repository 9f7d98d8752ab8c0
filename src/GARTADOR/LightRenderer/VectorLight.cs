/*
 * Draws light segments with pooled Vectrosity lines and reveals each segment only as far as the
 * light has travelled. SetDistanceTravelled stores the total distance, and Draw compares it with
 * each segment's own dist. Photon segments become straight lines, and other segments become one or
 * three sine-wave lines. Each draw takes a RendererGroup from the pool through Next, and Clear
 * deactivates every line and returns all in-use groups for reuse.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;
using System.Linq;
using System;
using GARTADOR.Models;

namespace GARTADOR.LightRenderer
{
	/// <summary>
	/// Pairs a Vectrosity line with the scene object found for it by name.
	/// </summary>
	public class RendererGroup
	{
		public VectorLine spikeLine;
		public GameObject curveMesh;
	}
	
	public class VectorLight : MonoBehaviour, ILightRenderer
	{
		public int segments;
		public Material material;
		
		/// <summary>
		/// renderers holds idle groups, and inuse holds those handed out since the last Clear.
		/// </summary>
		List<RendererGroup> renderers = new List<RendererGroup> ();
		List<RendererGroup> inuse = new List<RendererGroup> ();
		
		float distance;
		
		public void Draw (LightSegment segment)
		{
			if (segment.moveType == LightMoveType.Photon) {
				DrawSegment (segment);
			} else {
				// Near-white light is shown as three lines in three colors with phases 0, 1 and 2,
				// so they wave apart.
				bool white = Utils.IsColorSimilar (segment.color, Color.white, 0.1f);
				
				if (white) {
					DrawSinSegment(segment, new Color32 (88, 181, 115, 255), 0f);
					DrawSinSegment(segment, new Color32 (105, 202, 254, 255), 1f);
					DrawSinSegment(segment, new Color32 (231, 77, 72, 255), 2f);
				} else {
					DrawSinSegment(segment, segment.color, 0f);
				}
			}
			
			
			
		}
		public void DrawSinSegment (LightSegment segment, Color color, float timeDelta)
		{
			RendererGroup renderGroup = Next ();
			
			var spikeLine = renderGroup.spikeLine;

			
			spikeLine.SetColor (color);
			spikeLine.SetWidth (segment.startWidth);
			
			var positions = new List<Vector3> ();
			
			// This is how far the light has gone past the start of this segment. Zero or less
			// means the light has not reached the segment, so the pooled line is hidden and stays
			// in inuse until Clear.
			var expectedDistance = distance - segment.dist;
			
			
			if (expectedDistance <= 0f) {
				renderGroup.spikeLine.active = false;
				return;
			}
			
			if (segment.completionSegment) {
				GameManager.instance.logic.ComplationSegment ();
			}
			
			float totalDistanceSegment = (segment.end - segment.start).magnitude;
			Vector3 direction = (segment.end - segment.start).normalized;
			Vector3 centerPos = segment.start;
			
			// Clamps to the revealed part; multiplying by 10 gives one point per 0.1 units, e.g. a
			// 2-unit segment with 0.5 revealed yields 5 points.
			if (expectedDistance < totalDistanceSegment) {
				totalDistanceSegment = expectedDistance;
			}

			totalDistanceSegment *= 10f;
			
			int counter = 0;
			for (int i = 0; i < totalDistanceSegment; i++) {
				centerPos += direction/10f;
				// counter*10 sets the ripple spacing along the line and Time.time*10 moves it;
				// timeDelta separates the three white-light strands.
				float offset = 0.1f*Mathf.Sin (counter*10 + Time.time * 10f + timeDelta);
				
				// This is perpendicular to direction in the XY plane; the offset is added to the
				// running position, so each sideways step carries into later points.
				Vector3 offsetDirection = new Vector3 (-direction.y, direction.x);
				centerPos += offsetDirection*offset;
				
				counter++;
				
				positions.Add (centerPos);
			}

			// The spline gets at least two points. A zero-length segment produces none. A reveal
			// under 0.1 units produces one (with 0.05 revealed, only i=0 runs). So start, end or
			// the partial point is added.
			if (positions.Count == 0) {
				positions.Add (segment.start);
			}
			
			if (positions.Count < 2) {
				if (expectedDistance > (segment.end - segment.start).magnitude) {
					positions.Add (segment.end);
				} else {
					positions.Add (segment.start + direction * expectedDistance);
				}
			}
			
			spikeLine.MakeSpline (positions.ToArray (), segments, false);
			spikeLine.Draw3D ();
		}
		
		public void DrawSegment (LightSegment segment)
		{
			RendererGroup renderGroup = Next ();
			
			var spikeLine = renderGroup.spikeLine;

			
			spikeLine.SetColor (segment.color);
			spikeLine.SetWidth (segment.startWidth);
			
			var expectedDistance = distance - segment.dist;
			
			if (expectedDistance <= 0f) {
				renderGroup.spikeLine.active = false;
				return;
			}
			
			if (segment.completionSegment) {
				GameManager.instance.logic.ComplationSegment ();
			}
			
			float totalDistanceSegment = (segment.end - segment.start).magnitude;
			
			var positions = new List<Vector3> { segment.start };
			
			// A fully passed segment is drawn to its end; otherwise the line stops at
			// expectedDistance, e.g. 1.5 along a 4-unit segment.
			if (expectedDistance > totalDistanceSegment) {
				positions.Add (segment.end);
			} else {
				Vector3 direction = (segment.end - segment.start).normalized;
				
				var newPos = segment.start + direction * expectedDistance;
				positions.Add (newPos);	
			}
			
			
			
			
			
			
			spikeLine.MakeSpline (positions.ToArray (), segments, false);
			spikeLine.Draw3D ();
		}
		
		public void Clear ()
		{
			foreach (var renderGroup in renderers) {
				renderGroup.spikeLine.active = false;
			}
			
			// Returning in-use groups to the pool lets the next round of Draw calls reuse them,
			// and Next reactivates each one.
			foreach (var renderGroup in inuse) {
				renderers.Add (renderGroup);
				renderGroup.spikeLine.active = false;
			}

			inuse.Clear ();
		}
		
		public void SetDistanceTravelled (float dist)
		{
			distance = dist;
		}
		
		RendererGroup Next ()
		{
			if (renderers.Count == 0) {
				var vectorRendererGroup = NewVectorRenderer ();
				
				inuse.Add (vectorRendererGroup);
				
				return vectorRendererGroup;
			} 
				
			RendererGroup next = renderers [0];
				
			renderers.RemoveAt (0);
				
			inuse.Add (next);
			
			next.spikeLine.active = true;
			
			return next;
		}
		
		static System.Random random = new System.Random ();
		
		RendererGroup NewVectorRenderer ()
		{
			List<Vector3> buildUp = new List<Vector3> (segments + 1);
			
			// A random four-character suffix gives each line a distinct name, so GameObject.Find
			// returns the object just created for it.
			string lineName = "lightrenderer" + RandomString(4);
			
			VectorLine spikeLine = new VectorLine (lineName, buildUp, 10.0f, LineType.Continuous);
			spikeLine.material = material;
			spikeLine.Draw3D ();
		
			var curveMesh = GameObject.Find (lineName);
			
			curveMesh.transform.position = transform.position;
			RendererGroup renderGroup = new RendererGroup ();
			renderGroup.spikeLine = spikeLine;
			renderGroup.curveMesh = curveMesh;
			
			return renderGroup;
		}
		
		public static string RandomString (int length)
		{
			// Draws length characters from these 36 using the shared static System.Random.
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			return new string (Enumerable.Repeat (chars, length)
				.Select (s => s [random.Next (s.Length)]).ToArray ());
		}
	}
}
