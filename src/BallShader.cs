using System.Collections;

/// <summary>
/// This script handles the power up effect when the ball picks up coins.
/// </summary>
[System.Serializable]
public class BallShader : UnityEngine.MonoBehaviour {
	public UnityEngine.Color coinRimColor = UnityEngine.Color.yellow;
	private UnityEngine.Color defaultRimColor= UnityEngine.Color.black;
	private float defaultRimPower = 1.0f;
	
	private UnityEngine.Color specialRimColor;
	private float specialPowerCurrent = 1.0f;
	private UnityEngine.Color specialColorCurrent;
	private float myTime = 0.0f;
	private bool specialOn = false;

	private bool sick = false;
	
	public void Start()
	{	
		SetRenderMaterial(defaultRimColor, defaultRimPower);
	}
	
	/// <summary>
	/// Sets the color and power of the rim effect on the shader.
	/// </summary>
	/// <param name='rimColor'>
	/// Rim color.
	/// </param>
	/// <param name='rimPower'>
	/// Rim power.
	/// </param>
	public void SetRenderMaterial(UnityEngine.Color rimColor, float rimPower)
	{
		renderer.material.SetColor("_RimColor", rimColor);
		renderer.material.SetFloat("_RimPower", rimPower);
	}
	
	/// <summary>
	/// This calculates the special effect set (with coin pickup) from the renderer.material.
	/// </summary>
	public void Update()
	{
		if(specialOn)
		{
			// Power is not changed by this line; CoinPickup lowers it and the else branch restores
			// it.
			specialPowerCurrent = UnityEngine.Mathf.Lerp(specialPowerCurrent, specialPowerCurrent, myTime);
			specialColorCurrent = UnityEngine.Color.Lerp(specialColorCurrent, specialRimColor, myTime);
			myTime += UnityEngine.Time.deltaTime;
			// The coin glow lasts about one second before the fade back to default begins.
			if(myTime >= 1.0f)
			{
				specialOn = false;
				myTime = 0.0f;
			}
		}
		else
		{
			// myTime keeps growing past 1 in this branch, so the fade snaps to the default once it
			// reaches 1.
			specialPowerCurrent = UnityEngine.Mathf.Lerp(specialPowerCurrent, defaultRimPower, myTime);
			specialColorCurrent = UnityEngine.Color.Lerp(specialColorCurrent, defaultRimColor, myTime);
			myTime += UnityEngine.Time.deltaTime;
		}
		SetRenderMaterial(specialColorCurrent, specialPowerCurrent);
	}
	
	/// <summary>
	/// Invoked with the use of SendMessage from the 'CoinPickup' class.
	/// </summary>
	public void CoinPickup()
	{
		// Coin glow is suppressed while sick so it cannot override the sick colour.
		if(!sick)
        {
            specialRimColor = coinRimColor;
            specialOn = true;
            specialPowerCurrent -= 0.1f;
            myTime = 0.0f;
        }
	}

    /// <summary>
    /// Changes the ball color to a sick color.
    /// </summary>
	public IEnumerator Sick(float waitTime, UnityEngine.Color sickColor)
    {
        sick = true;
        float myWaitTime = waitTime;
        myTime = 0;

        // Reasserts the sick colour every frame so the one-second special timeout cannot end it
        // early.
        while (myWaitTime > 0)
        {
            specialRimColor = sickColor;
            specialOn = true;
            specialPowerCurrent = 1;
            myWaitTime -= UnityEngine.Time.deltaTime;
            yield return null;
        }
        sick = false;
        yield break;
    }
	
}
