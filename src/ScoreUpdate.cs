using System;
using UnityEngine;

[Serializable]
public class ScoreUpdate : MonoBehaviour 
{
	// Update is called once per frame
	public void Update() 
	{
		// Rewritten every frame, so it always shows the current score.
		guiText.text = "" + PlayerData.GetScore();
	}
	
	public void Main() {}
}
