/*
 * Plays the serialized initial state on the Animator at Start, unless auto is switched off.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorAutoLayer : MonoBehaviour
{
	[SerializeField]
	private Animator animator;

	//初期ステート
	[SerializeField]
	private string state;

	[SerializeField]
	private bool auto = true;

	private void Start()
	{
		if(auto)
		{
			animator.Play(state);
		}
	}
}
