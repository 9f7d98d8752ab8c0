/*
 * Base for board pieces that transform light. Subclasses override the type, properties, filter
 * color and HitLight, whose default returns null. Mouse presses hand the piece to InputManager for
 * dragging unless inputInactive is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GARTADOR.Models
{
	public abstract class BaseDraggable : MonoBehaviour
	{
		public float[] verticalSnap;
		public float[] horizontalSnap;

		public bool isInsideGrid;
		public bool inputInactive;

		public virtual DraggableType DraggableType {
			get {
				return DraggableType.Mirror;
			}
		}

		public virtual LightProperties LightProperties {
			get {
				return LightProperties.Normal;
			}
		}

		public virtual Color FilterColor {
			get {
				return Color.white;
			}
		}

		public virtual Light HitLight (List<Light> incoming, RaycastHit2D hit)
		{
			return null;
		}

		void OnMouseDown ()
		{
			if (inputInactive)
				return;
			
			float distance = Vector3.Distance (transform.position, Camera.main.transform.position);
			// The piece is activated before dragging starts, and its distance from the camera is
			// passed along.
			InputManager.instance.Activate (this);
			InputManager.instance.StartDragging (distance);
		}

		void OnMouseUp ()
		{
			if (inputInactive)
				return;
			
			InputManager.instance.EndDragging ();
		}
	}
}
