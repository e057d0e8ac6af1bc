using UnityEngine;

public class SplineDIstribute : MonoBehaviour {

	public ObjectBase prefab; //prefab used for distrubution
	public int itemCount = 5; //amount of items
	public PickupGroup groupPrefab; //for bonuses etc
	public int collectAllBonus = 0;
	
	public bool placeOnTerrain = true;
	public float terrainHeight = 0.5f; //height from terrain
	public bool achievement = false; //is this for achievements?
		
	//Spawning prefabs along the given spline
	public void  Start (){
		SplineController spline = (SplineController)this.gameObject.GetComponent(typeof(SplineController)); //find the spline controller

		if(itemCount > 0){
			// Spacing in spline time: a duration of 10 with 5 items gives 0, 2, 4, 6, 8, so the
			// end of the spline gets no item.
			var timePer = spline.Duration / itemCount; //determine time interval based on spline and count
			
			//if a group prefab is given, create an object for grouping if the player collects all instances
			PickupGroup groupObject = null;
			if(groupPrefab){
				// One group is shared by every item spawned here.
				groupObject = (PickupGroup)Instantiate(groupPrefab);
				if(achievement)groupObject.achievement = true;
			}
			
			//spawn the objects along the spline
			for(var i = 0; i < itemCount; i++){
				var newObject = (ObjectBase)Instantiate(prefab, spline.GetPositionAtTime(i*timePer), Quaternion.identity); //spawn the prefab
				if(placeOnTerrain){
					// Keeps x and z from the spline and replaces only the height.
					var height = LevelTerrain.SampleHeight(newObject.transform.position) + terrainHeight;
					newObject.transform.position = new Vector3(newObject.transform.position.x, height, newObject.transform.position.z);
				}
				if(groupObject){ //if it has a group object, store the reference and add to the total
					newObject.pickupGroup = groupObject;
					// The total counts only the items spawned in this loop.
					groupObject.itemTotal++;
				}
			}
		}
		spline.CleanUpNow();//don't need this script anymore
	}
}
