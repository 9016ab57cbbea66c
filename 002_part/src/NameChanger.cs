/*
 * Renames each child to the text after the first underscore, in the editor too; a name without an
 * underscore throws.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class NameChanger : MonoBehaviour	
{
	public virtual void Start () 
	{
		foreach(Transform t in transform)
		{
			t.name = t.name.Split("_"[0])[1];	
		}
	}
	
	public virtual void Main ()
	{
	}
}
