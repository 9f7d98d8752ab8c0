using UnityEngine;
using System.Collections.Generic;
using GARTADOR.Models;

namespace GARTADOR
{
	/// <summary>
	/// The tray of the play screen and the dragging of pieces between it and the level's grid.
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		public static InputManager instance;
		public Level level;

		List<GameIcon> icons = new List<GameIcon> ();
		BaseDraggable active;
		float distance;
		bool inserting;

		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// Empties the tray and gives back the pieces placed on the level before, so a replay starts
		/// from the level's own layout.
		/// </summary>
		public void ResetLevel ()
		{
			foreach (var icon in icons)
				Destroy (icon.gameObject);
			icons.Clear ();
			if (level == null)
				return;
			foreach (var item in level.items) {
				item.isInsideGrid = false;
				item.inputInactive = false;
			}
		}

		/// <summary>
		/// One icon per kind of piece outside the grid, in a row from the bottom-left corner (x, y).
		/// </summary>
		public void InitIcons (float x, float y)
		{
			foreach (var item in level.items) {
				if (item.isInsideGrid)
					continue;
				GameIcon icon = IconOf (item);
				if (icon == null) {
					var go = new GameObject ("icon_" + item.DraggableType);
					go.transform.parent = transform;
					icon = go.AddComponent<GameIcon> ();
					icon.targetDraggable = item.DraggableType;
					icon.icon = go.AddComponent<SpriteRenderer> ();
					icon.icon.sprite = item.GetComponent<SpriteRenderer> ().sprite;
					var score = new GameObject ("score");
					score.transform.parent = go.transform;
					icon.score = score.AddComponent<TextMesh> ();
					go.AddComponent<BoxCollider2D> ().size = new Vector2 (icon.iconWidth, icon.iconWidth);
					go.transform.position = new Vector3 (x + icon.iconWidth * (2 * icons.Count + 1), y + icon.iconWidth * 2, 0);
					icons.Add (icon);
				}
				item.gameObject.SetActive (false);
				icon.AddDraggable (item);
			}
		}

		GameIcon IconOf (BaseDraggable item)
		{
			return icons.Find (i => i.targetDraggable == item.DraggableType);
		}

		public void StartInput ()
		{
			SetIconsDisabled (false);
		}

		public void StopInput ()
		{
			SetIconsDisabled (true);
		}

		void SetIconsDisabled (bool disabled)
		{
			foreach (var icon in icons)
				icon.disableInput = disabled;
		}

		/// <summary>
		/// The piece leaves its cell and is the one that follows the mouse.
		/// </summary>
		public void Activate (BaseDraggable draggable)
		{
			active = draggable;
			active.isInsideGrid = false;
			level.ResetGrid ();
		}

		public void StartDragging (float distance)
		{
			this.distance = distance;
		}

		/// <summary>
		/// On an empty cell the piece snaps to the cell's centre; anywhere else it goes back to its
		/// icon.
		/// </summary>
		public void EndDragging ()
		{
			Vector2 cell = level.WorldToGrid (active.transform.position);
			if (level.IsGridPositionEmpty (cell)) {
				active.transform.position = new Vector3 (active.horizontalSnap [(int)cell.x], active.verticalSnap [(int)cell.y], active.transform.position.z);
				active.isInsideGrid = true;
				level.ResetGrid ();
			} else {
				active.gameObject.SetActive (false);
				IconOf (active).AddDraggable (active);
			}
			active = null;
			inserting = false;
		}

		/// <summary>
		/// A piece taken from an icon is dragged at once; its release comes to the icon, so the
		/// button is watched here.
		/// </summary>
		public void StartInserting (BaseDraggable draggable)
		{
			draggable.gameObject.SetActive (true);
			Activate (draggable);
			StartDragging (Vector3.Distance (draggable.transform.position, Camera.main.transform.position));
			inserting = true;
		}

		void Update ()
		{
			if (active == null)
				return;
			Vector3 mouse = Input.mousePosition;
			mouse.z = distance;
			active.transform.position = Camera.main.ScreenToWorldPoint (mouse);
			if (inserting && Input.GetMouseButtonUp (0))
				EndDragging ();
		}
	}
}
