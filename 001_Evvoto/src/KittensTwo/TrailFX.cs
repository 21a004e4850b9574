using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// A motion trail. Its trail object sits loose in the world and follows this object, so the
	/// trail is left behind as the object moves; whoever destroys this object destroys trailObj too.
	/// </summary>
	public class TrailFX : MonoBehaviour
	{
		public GameObject trailObj;

		private void Awake()
		{
			if (trailObj == null)
			{
				trailObj = new GameObject(name + " Trail");
			}
			trailObj.transform.SetParent(null);
			trailObj.transform.position = transform.position;
		}

		private void Update()
		{
			if (trailObj != null)
			{
				trailObj.transform.position = transform.position;
			}
		}
	}
}
