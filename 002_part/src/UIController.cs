using UnityEngine;

[System.Serializable]
public partial class UIController : MonoBehaviour 
{
	// Use this for initialization
	public void Start () 
	{
	 	
	}
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
	
	public void PauseOnClick()
	{
		// Only logs the click. Pausing is done by Pause.checkPause.
		Debug.Log("Paused");
	}
}
