using UnityEngine;

public class TrajectoryRenderer : MonoBehaviour {

	public LineRenderer sightLine; //the line renderer prefab
	public Cannon cannonScript;

	public Transform targetMarker; //the little asterisk at the end of the line
	
	public int numVertices = 20; //number of segments
	public float segmentScale = 1f; // length of a line segment
	private Vector3[] positions; // arraty of all segment positions
	
	public bool showLine = true;
	public bool showTargetOnTerrain = true;
	
	public Color startColor;
	public Color endColor;
	
	private float lineOnTime = 1; //fade timer
	private float maxLineTime = 0.4f;
	private Color alphaStartColor; //alpha version
	private Color alphaEndColor; //alpha version
	
	private bool showTrajectory = false;
	private bool isActive = false; //don't simulate path = true
	
	//create the array of positions to be used by the LineRenderer
	public void  Start (){
		// The positions array has a fixed size, so numVertices must not change after Start.
		positions = new Vector3[numVertices];

		targetMarker.renderer.enabled = false; //start hidden
		
		//make the trajector lines start invisible and fade into the desired color
		alphaStartColor = startColor;
		alphaStartColor.a = 0;
		alphaEndColor = endColor;
		alphaEndColor.a = 0;
		
		// The line starts fully transparent and fades in when it is turned on.
		sightLine.SetColors(alphaStartColor, alphaEndColor);
	}
	
	//after such time, fade out the trajectory line
	public void  FixedUpdate (){
		// Reapplies showLine every physics step.
		setLineRendererEnable(showLine); //fade out eventually
		if(isActive)simulatePath();
	}
	
	//used to display a trajectory line for the cleared lines script and during cannon double-tap
	public void  simulatePath (){
		//update trajectory line
		//first position is the current position, first direction is the power * the direction - a is for the correct distance/power
		positions[0] = transform.position;
		float timeStep = 0;
		// Starts along the cannon's forward axis, scaled by the cannon power.
		var velocity = transform.forward * cannonScript.power;
		
		//make the targetMarker invisible before checking if its in the right location
		targetMarker.renderer.enabled = false;
		var onTarget = false;
	
		for(var i = 1; i < numVertices; i++){
			// Time step chosen so that each segment is about segmentScale long; a zero velocity
			// gives a zero step and no movement.
			timeStep = (velocity.sqrMagnitude != 0) ? segmentScale / velocity.magnitude : 0;
			velocity += Physics.gravity * timeStep;
			
			// Only layer 10 is tested, so the marker only lands on that layer.
			var layerMask = 1 << 10; //do not render on the ground
			if(showTargetOnTerrain && !onTarget){
				if(Physics.Raycast(positions[i-1], velocity, segmentScale, layerMask)){
					targetMarker.transform.position =positions[i-1] + velocity*timeStep;
					//point to the camera
					var targetVec = targetMarker.transform.position - Camera.main.transform.position;
					targetMarker.transform.rotation = Quaternion.LookRotation(targetVec);
					
					//show the target on the terrain - but not on every frame
					onTarget = true;
					var dist = (positions[0]-targetMarker.transform.position).sqrMagnitude;
					// The marker shows only more than 7 units away (49 is 7 squared).
					if(dist > 49 && showTargetOnTerrain && showTrajectory)targetMarker.renderer.enabled = true;
				}
			}
			positions[i] = positions[i-1] + velocity*timeStep;
		}
		
		
		//fade out
		if(lineOnTime <= maxLineTime){
			//calc the alpha versions of the colors and colors as well
			Vector4 startCol = new Vector4();
			Vector4 endCol = new Vector4();
			var timeDiv = lineOnTime/maxLineTime;
			//if showing the trajectory, fade in and out to help players see it come onto the scene
			if(showTrajectory){
				startCol = Vector4.Lerp(alphaStartColor, startColor, timeDiv);
				endCol = Vector4.Lerp(alphaEndColor, endColor, timeDiv);
			}else{
				startCol = Vector4.Lerp(startColor, alphaStartColor, timeDiv);
				endCol = Vector4.Lerp(endColor, alphaEndColor, timeDiv);
			}
			sightLine.SetColors(startCol, endCol);
			
			//get the time for the update
			lineOnTime += Time.deltaTime;
			//at the end of the timer, turn off the line
			if(lineOnTime >= maxLineTime && !showTrajectory){
				setLineRendererEnable(false);
				isActive = false;
				Destroy(gameObject);
			}
		}
		
		//update all of the positions
		sightLine.SetVertexCount(numVertices);
		for(var i = 0; i < numVertices; i++){
			sightLine.SetPosition(i, positions[i]);
		}
	}
	
	//activate the trajectory for use in double tap - fade out and destroy when done to come off looking better
	public void  activateTrajectory ( bool enable  ){
		// Disabling does not stop the simulation at once; the fade-out does.
		if(enable)isActive = true;
		//force the trajectory to fade in and fade out
		showTrajectory = enable;
		lineOnTime = 0;
	}
	
	//toggle whether or not the line renderer is visible 
	public void  setLineRendererEnable ( bool enable  ){
		showLine = enable; //true or false
		sightLine.enabled = enable; //fade out the trajectory		
	}
}
