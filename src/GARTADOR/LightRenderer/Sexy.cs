/*
 * Draws an animated ring of the given radius with Vectrosity and spins it with LeanTween. Start
 * creates the line, then finds its scene object by the curve name so it can place and rotate it.
 * Update rebuilds 60 ring points each frame and redraws a closed spline through them.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace GARTADOR.LightRenderer
{
	public class Sexy : MonoBehaviour
	{
		VectorLine spikeLine;
		public GameObject curveMesh;
		public int segments;
		public Material mat;
		
		public Color color;
		
		public string nameOfCurve;
		
		public float radius = 3f;

		void Start () 
		{
			List<Vector3> buildUp = new List<Vector3>(segments+1);
			
			spikeLine = new VectorLine(nameOfCurve, buildUp, 4.0f, LineType.Continuous);
			
			spikeLine.SetColor(color);
			spikeLine.material = mat;
			spikeLine.Draw3D();		
			
			curveMesh = GameObject.Find(nameOfCurve);
			
			curveMesh.transform.position = transform.position;
			
			// The random delay and the random extra duration keep several rings from spinning in
			// step; each loop rotates 720 degrees and repeats forever.
			float delay = Random.Range(0f, 0.5f);
			
			LeanTween.rotateZ(curveMesh, 360*2, 4f + Random.Range(0f, 0.4f)).setLoopClamp(-1).setLoopType (LeanTweenType.clamp).setDelay (delay);
		}
		
		void Update ()
		{
			List<Vector3> buildUp = new List<Vector3>();
			
			int points = 60;
				
			for (int i = 0; i < points; i++) 
        	{
				// 360/60 is integer division and gives 6, so point i sits at 6*i degrees, covering
				// 0 to 354; the closed spline joins the last point back to 0.
				float degInterval = i*(360/points);
				
				float convertedAngle = 2f * Mathf.PI * degInterval / 360f;
				
				// Gaussian fade of the ripple along the ring: multiplier is 1 at point 0 and about
				// 0.37 at point 30, so one side ripples and the other stays near a plain circle.
				float multiplier = Mathf.Exp(-Mathf.Pow(i/30f, 2f));
				
				// Ten ripples go around the ring and drift with Time.time; at point 0 with radius
				// 3, the radius swings between 2.8 and 3.2.
				float curveRad = radius + Mathf.Sin(10f*convertedAngle + Time.time) * 0.2f * multiplier;
				
				float x = curveRad * Mathf.Cos(convertedAngle);
				float y = curveRad * Mathf.Sin(convertedAngle);
				
				buildUp.Add(new Vector3(x, y, 0f));
			}
			
			spikeLine.MakeSpline(buildUp.ToArray(), segments, true);	
			spikeLine.Draw3D();		
			
		}
	}
}
