using UnityEngine;

/// <summary> Puts the pickup effects where a gem or a health kit was taken. </summary>
public class EffectGenerator : MonoBehaviour
{
	public GameObject gemEffect;
	public GameObject healthEffect;

	public void CreateGemEffect(Vector3 position)
	{
		Instantiate(gemEffect, position, Quaternion.identity);
	}

	public void CreateHealthEffect(Vector3 position)
	{
		Instantiate(healthEffect, position, Quaternion.identity);
	}
}
