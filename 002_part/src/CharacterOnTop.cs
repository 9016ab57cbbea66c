using UnityEngine;

/// <summary> A rider on the car's roof, leaning into the turn through its Animator. </summary>
public class CharacterOnTop : MonoBehaviour
{
	public void moveLeft()
	{
		Lean(true, false);
	}

	public void moveRight()
	{
		Lean(false, true);
	}

	public void inCenter()
	{
		Lean(false, false);
	}

	void Lean(bool left, bool right)
	{
		Animator animator = GetComponent<Animator>();
		animator.SetBool("Left", left);
		animator.SetBool("Right", right);
	}
}
