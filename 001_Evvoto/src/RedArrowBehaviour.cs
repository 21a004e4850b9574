/*
 * Bobs the object up and down by 30 local units without end, starting after 0.2 seconds, with each
 * move taking 0.8 seconds.
 */
using UnityEngine;

public class RedArrowBehaviour : MonoBehaviour {

	void Start ()
	{
		// Invoke finds Jump by its name string.
		Invoke ("Jump", 0.2f);	
	}

	private void Jump()
	{
		LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 30, 0.8f).setEase(LeanTweenType.easeOutExpo).setOnComplete(Fall);	
	}

	private void Fall()
	{
		LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 30, 0.8f).setEase(LeanTweenType.easeInExpo).setOnComplete(Jump);
	}
}
