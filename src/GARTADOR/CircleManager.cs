/*
 * Slides every curve mesh in the circles list to x = -10 over 0.4 seconds using LeanTween, then
 * deactivates each one when its tween ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR {
 public class CircleManager:MonoBehaviour{
  
  public List<LightRenderer.Sexy> circles;
   #region methods
  
   public void MoveLeft(){
    foreach(LightRenderer.Sexy circle in circles){
     MoveCircle(circle);
    }
   }
   
   public void MoveCircle(LightRenderer.Sexy circle){
    LeanTween.moveX(circle.curveMesh,-10f,0.4f).setOnComplete(()=>{
     circle.curveMesh.SetActive(false);
    });
   }
   #endregion
 }
}
