using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class NameChangerAdder : MonoBehaviour	
{
	public int startNumber;
	
	public NameChangerAdder()
	{
		startNumber = 1;
	}
	
	/// <summary>
	/// Counts through the children from startNumber upward; the loop does not rename anything.
	/// </summary>
	public virtual void Start () 
	{
		int num = 0;
		foreach(Transform t in transform)
		{
		}
	}
	
	public virtual void Main ()
	{
	}
}
