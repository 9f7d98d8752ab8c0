// Stand-in for the Vectrosity line-drawing library, a renderer, so plain: a line keeps its points,
// colour, width, material and active flag, and Draw3D shows them through a LineRenderer on a
// GameObject named after the line.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous }

	public class VectorLine
	{
		readonly string name;
		List<Vector3> points;
		Color32 color = Color.white;
		float width;
		bool isActive = true;
		LineRenderer line;
		public Material material;

		public VectorLine (string name, List<Vector3> points, float width, LineType lineType)
		{
			this.name = name;
			this.points = points;
			this.width = width;
		}

		public bool active {
			get { return isActive; }
			set {
				isActive = value;
				if (line != null)
					line.enabled = value;
			}
		}

		public void SetColor (Color32 color) { this.color = color; }
		public void SetWidth (float width) { this.width = width; }
		public void MakeSpline (Vector3[] splinePoints, int segments, bool loop) { points = new List<Vector3> (splinePoints); }

		public void Draw3D ()
		{
			if (line == null)
				line = new GameObject (name).AddComponent<LineRenderer> ();
			line.enabled = isActive;
			line.material = material;
			line.startColor = line.endColor = color;
			line.startWidth = line.endWidth = width;
			line.numPositions = points.Count;
			line.SetPositions (points.ToArray ());
		}
	}
}
