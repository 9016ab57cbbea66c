/*
 * Gives subclasses the CarControl found on their own GameObject.
 */
using UnityEngine;
using Boo.Lang;

public class CarExternalInput : MonoBehaviour {
	protected CarControl m_CarControl;
	
	public virtual void Awake() {
		m_CarControl = GetComponent(typeof(CarControl)) as CarControl;
	}
}
