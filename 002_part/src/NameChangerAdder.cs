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
	/// Names the children in order startNumber, startNumber+1, and so on.
	/// </summary>
	public virtual void Start () 
	{
		int num = startNumber;
		foreach(Transform t in transform)
		{
			t.name = (num++).ToString();
		}
	}
	
	public virtual void Main ()
	{
	}
}
