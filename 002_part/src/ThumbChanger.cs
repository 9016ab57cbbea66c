/*
 * Sets the thumbnail sprite from the selected vehicle's name. It maps six known vehicle names to
 * their icon sprites, and any other name leaves the sprite as set in the scene.
 */
using UnityEngine;

[System.Serializable]
public partial class ThumbChanger : MonoBehaviour 
{
	public UISprite thumbSprite;
	
	public void Start () 
	{
		if(Constants.currentVehicleName == "Kiddie_School")
			thumbSprite.spriteName = "Kiddie-School-icon";
		else if(Constants.currentVehicleName == "Cart_Van")
			thumbSprite.spriteName = "Rolling-Trolley-icon";

		else if(Constants.currentVehicleName == "Ambulance")
			thumbSprite.spriteName = "Ambulance-icon";

		else if(Constants.currentVehicleName == "Convicted_Mover")
			thumbSprite.spriteName = "Convicted-Mover-icon";

		else if(Constants.currentVehicleName == "Caterpillar")
			thumbSprite.spriteName = "grand-caterbolt-icon";

		else if(Constants.currentVehicleName == "Peterbilt_379")
			thumbSprite.spriteName = "peter-rooster-icon";
	}
}
