using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Carries the animation avatar of a kitten body prefab, which KittenBody hands to its
	/// Animator.
	/// </summary>
	public class KittenAvatar : MonoBehaviour
	{
		[SerializeField] private Avatar avatar;

		public Avatar Avatar { get { return avatar; } }
	}
}
