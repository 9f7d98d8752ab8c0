/*
 * Acts as a clickable stack of spare draggable pieces of one type. AddDraggable pushes pieces onto
 * it, and a mouse press pops the most recently added piece, places it at the icon and hands it to
 * InputManager for insertion. The count text and the icon's alpha, which is half when the stack is
 * empty, are refreshed after each change.
 */
using GARTADOR;
using GARTADOR.Models;
using System.Collections.Generic;
using UnityEngine;

public class GameIcon : MonoBehaviour {
  public DraggableType targetDraggable;

  public TextMesh score;
  public SpriteRenderer icon;
  Color orgcolor;

  #region fields

  List<BaseDraggable> draggables = new List<BaseDraggable>();
  #endregion

  public bool disableInput;
  void Start() {
    UpdateScore();
  }
    public float iconWidth= 0.4f;
  #region


 private void OnMouseDown()
    {
        if (disableInput) return;
        if (draggables.Count > 0)
        {
            var draggable = draggables[draggables.Count - 1];
            draggable.transform.position = gameObject.transform.position;
            InputManager.instance.StartInserting(draggable);
            // The piece is removed from the stack only after it is handed over; a press on an
            // empty stack just refreshes the display.
            draggables.RemoveAt(draggables.Count-1);
        }

        UpdateScore();

    }

    public void UpdateScore()
    {
        score.text = draggables.Count.ToString();
        orgcolor = icon.color;
        if (draggables.Count == 0)
        {
            orgcolor.a = 0.5f;
            icon.color = orgcolor;
        } else
        {
           orgcolor.a = 1f;
            icon.color = orgcolor;
        }
    }
    public void AddDraggable(BaseDraggable dr)
    {
        draggables.Add(dr);
        UpdateScore();
    }

    #endregion
}
