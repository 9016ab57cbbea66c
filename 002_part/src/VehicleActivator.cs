/*
 * Restores the normal time scale on load and activates each listed vehicle whose name matches the
 * selected vehicle.
 */
using UnityEngine;

[System.Serializable]
public partial class VehicleActivator : MonoBehaviour 
{
	public GameObject[] vehicles;

	public void Awake()
	{
		Time.timeScale = 1;
		for(int i = 0;i < vehicles.Length ;i++)
		{
			if(vehicles[i].name.Equals(Constants.currentVehicleName))
			{
				vehicles[i].SetActive(true);
			}
		}
	}
}
