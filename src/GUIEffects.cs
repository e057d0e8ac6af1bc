/*
 * Drives a fading alpha and a tweened screen position for immediate-mode GUI drawing. Drawing code
 * brackets its calls between BeginEffects, which saves the current GUI alpha and depth, then
 * advances, clamps and applies its own alpha, and EndEffects, which restores the saved values. The
 * fade moves only while BeginEffects is called, and the position moves only while the MovePosTo
 * coroutine runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUIEffects
{
	public float guiAlpha;
	public float guiFadeDir;
	public float guiFadeSpeed;
	public int guiDrawDepth; 
	public int endDepth;
	public float endAlpha;
	public Vector2 movementPos;
	public Vector3 movementStartVect;
	public Vector3 movementEndVect;
	public float rectMoveSpeed;
	public GUIEffects()
	{
		guiAlpha = 0;
		guiFadeDir = 1;
		guiFadeSpeed = .5f;
		guiDrawDepth = 0;
		rectMoveSpeed = 1;
	}
	public void BeginEffects (){
		// Saved values are overwritten on each call, so pairs must not nest.
		endAlpha = GUI.color.a;
		endDepth = GUI.depth;
		GUI.depth = guiDrawDepth;
		// At speed 0.5 and a 0.02-second frame, alpha rises 0.01 per call, so a full fade takes
		// two seconds.
		guiAlpha += guiFadeDir * Time.deltaTime * guiFadeSpeed;
		guiAlpha = UnityEngine.Mathf.Clamp01(guiAlpha);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, guiAlpha); 
	}
	public void EndEffects(){
		GUI.depth = endDepth;
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, endAlpha);
	}
	public void FadeIn(float fadeSpeed){
		guiFadeSpeed = fadeSpeed;
		guiFadeDir = 1;
	}
	public void FadeOut(float fadeSpeed){
		guiFadeSpeed = fadeSpeed;
		guiFadeDir = -1;
	}
	public void SetPos(int x,int y){
		this.movementPos = new Vector2 (x, y);
		this.movementStartVect = movementEndVect = new Vector3 (movementPos.x, movementPos.y, 0);
	}
	public IEnumerator MovePosTo(int endX,int endY, float moveSpeed){
		movementStartVect = new Vector3 (movementPos.x, movementPos.y, 0);
		movementEndVect = new Vector3 (endX, endY,0);
		rectMoveSpeed = moveSpeed;
		// The loop can end with i below 1, so the position is set to the end point afterwards.
		for (float i = 0; i <= 1; i += Time.deltaTime * rectMoveSpeed){
	  		Vector3 lerp =Vector3.Lerp(movementStartVect, movementEndVect, i);
	     	movementPos.x = lerp.x;
	     	movementPos.y = lerp.y;
	     
	     	yield return null;
	    }
	    movementPos.x = movementEndVect.x;
	    movementPos.y = movementEndVect.y;
	}
	public int GetX(){
		return (int) movementPos.x;
	}
	public int GetY(){
		return (int)movementPos.y;
	}
}
