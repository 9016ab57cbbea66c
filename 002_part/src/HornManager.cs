/*
 * Sounds the horn at traffic ahead: viewFront casts six 40-unit rays from center and sends
 * StrikeHorn to each hit tagged "Traffic".
 */
using UnityEngine;

[System.Serializable]
public class HornManager : MonoBehaviour {

	public GameObject center;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void viewFront(){
		Vector3 fwd = transform.localRotation * new Vector3(0, 0,1) * 40;
		fwd.y=fwd.y-2;
		fwd.z=fwd.z-3f;
		RaycastHit hit;
		// After the -2 drop in y, the ray's z runs from 3 short of forward to 4.5 beyond it, in
		// steps of 1.5.
		for(int i=0;i<6;i++){
			Debug.DrawRay(center.transform.position, fwd, Color.green);
			if(Physics.Raycast(center.transform.position, fwd, out hit, 40))
				if(hit.transform.tag== "Traffic")
					hit.transform.gameObject.SendMessage("StrikeHorn");
			fwd.z=fwd.z+1.5f;
		}
	}


}
