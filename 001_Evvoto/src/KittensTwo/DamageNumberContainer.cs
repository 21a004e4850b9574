/*
 * Shows a number or short text floating above a world position on a UI canvas, using a pool of
 * four DamageNumber glyphs that Initiate creates and that must exist first. ShowDamage splits the
 * value into digits, centres them, and reveals them from the last digit to the first, each with a
 * hop. When every digit is shown, a timer hides the whole pool 0.95 s later. While the display is
 * active, the container is repositioned every frame by projecting the target through the battle
 * camera into canvas coordinates, plus a random horizontal offset. Heals and damage use different
 * fill and outline colours.
 */
using System.Collections;
using System.Collections.Generic;
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class DamageNumberContainer : MonoBehaviour
	{
		private const int MaximumNumbers = 4;
		private const float NumTimeSpacing = .11f;
		private const float NumberLifespan = .95f;

		private const string ROUTINE_GENERATE_NUMBER 	= "RoutineGenerateNumber";

		private const float TextScaleX = 240;
		private const float TextScaleY = 32;
		private const int FontSizeNumber = 24;
		private const int FontSizeText = 20;

		private int NumCurrent {get; set;} // Indicates the next number that should be spawned if applicable
		private string[] damageStr;
		private List<float> NumX {get;set;}
		private float NumXSpacing = 13.8f;
		private RectTransform RectTransform {get;set;}

		private Vector3 TargetPos {get;set;}
		private IBattleCam Cam {get;set;}

		private RectTransform CanvasRect {get;set;}
		private List<DamageNumber> Numbers {get;set;}

		private bool IsActive {get;set;}

		/// <summary>
		/// Horizontal world-space offset between -2 and 2, drawn once per ShowDamage.
		/// </summary>
		private Vector3 RandomOffset {get;set;}
		private int RandomOffsetSlot {get;set;}

		public bool IsHeal {get;set;}

		public void Initiate(IBattleCam cam, RectTransform canvasRect, IGameObjectsFactory gameObjectsFactory)
		{
			transform.localScale = new Vector3 (1, 1, 1);
			transform.localPosition = Vector3.zero;

			Cam = cam;
			CanvasRect = canvasRect;

			Numbers = new List<DamageNumber> ();
			for (int i = 0; i < MaximumNumbers; i++)
			{
				GameObject numberObj = gameObjectsFactory.InstantiatePrefab (Path.ForUIPrefab("Damage Number"), null);
				numberObj.transform.SetParent (transform);

				DamageNumber dmgNumber = numberObj.GetComponent<DamageNumber> ();
				dmgNumber.Initiate ();
				Numbers.Add (dmgNumber);
			}

			RectTransform = GetComponent<RectTransform> ();

			SetColour ();
		}

		public void ShowDamage(uint damage, Vector3 targetPos, bool isHeal)
		{
			// The colours are reset only when the mode flips, since SetColour touches every pooled
			// element.
			if (isHeal != IsHeal)
			{
				IsHeal = isHeal;
				SetColour ();
			}
				

			TargetPos = targetPos;

			string dmgStr = damage.ToString ();
			char[] dmgStrChar = dmgStr.ToCharArray ();
			damageStr = new string[dmgStrChar.Length];
			NumX = new List<float> ();

			// Each digit uses the pool element at its own index, so the value must have at most
			// MaximumNumbers (4) digits.
			for (int i = 0; i < damageStr.Length; i++)
			{
				damageStr [i] = string.Empty + dmgStrChar [i];
				// This centres the digits around 0. For "123" (length 3) the positions are
				// 0-20.7+6.9=-13.8, then 0, then 13.8.
				float numX = (i) * NumXSpacing - (damageStr.Length*NumXSpacing)*0.5f + NumXSpacing*0.5f;
				NumX.Add (numX);
			}
			NumCurrent = damageStr.Length - 1;

			// Starting the coroutine by name lets RoutineGenerateNumber stop itself with the same
			// string, and a delay of 0 shows the first digit at once.
			StartCoroutine (ROUTINE_GENERATE_NUMBER, 0f);
			StartCoroutine (RoutineUpdatePos ());

			// RoutineUpdatePos already positioned the container once with the previous offset when
			// it started, so this UpdatePos applies the new offset in the same frame.
			GetRandomOffset ();
			UpdatePos ();
		}

		/// <summary>
		/// Only the first pool element is used, widened to 240x32 with a smaller font.
		/// RoutineUpdatePos is not started here, so the position is set once and doesn't follow the
		/// target.
		/// </summary>
		public void ShowText(Vector3 targetPos, string str)
		{
			IsHeal = false;
			SetColour ();
			TargetPos = targetPos;

			Numbers [0].RectTransform.sizeDelta = new Vector2 (TextScaleX, TextScaleY);
			Numbers [0].RectTransform.anchoredPosition = new Vector2 (0, 0);
			Numbers [0].Text.fontSize = FontSizeText;
			Numbers [0].Text.text = str;
			Numbers [0].Show ();
			Numbers [0].DamageNumberBounce ();
			
			StartCoroutine (RoutineRemoveCounter ());

			UpdatePos ();
		}

		private void UpdatePos ()
		{
			// The anchor is raised 2.2 world units above the target before it is projected.
			RectTransform.anchoredPosition = WorldToCanvasPoint(TargetPos + Vector3.up*2.2f + RandomOffset);
		}

		private void SetColour()
		{
			Color damageColour = new Color (1f, 0.945f, 0.501f);
			Color damageOutline = new Color (0.337f, 0f, 0f, 0.804f);

			if (IsHeal) 
			{
				damageColour = new Color (0.506f, 1f, 0.506f);
				damageOutline = new Color (0f, 0.298f, 0.337f, 0.804f);
			}
			
			for (int i = 0; i < Numbers.Count; i++) 
			{
				Numbers [i].Text.color = damageColour;
				Numbers [i].GetComponent<Outline>().effectColor = damageOutline;
			}
		}

		private void GetRandomOffset()
		{
			RandomOffset = new Vector3 (Random.Range (-2f, 2f), 0, 0);
		}

		private Vector2 WorldToCanvasPoint (Vector3 pos)
		{
			Vector2 result = Vector2.zero;
			Vector2 viewportPos = Cam.GetViewportPoint (pos);

			// Viewport 0..1 is mapped onto canvas coordinates centred on 0. On an 800-wide canvas,
			// viewport x 0.75 gives 0.75*800-400=200.
			result = new Vector2 ((viewportPos.x * CanvasRect.sizeDelta.x) - CanvasRect.sizeDelta.x * 0.5f, (viewportPos.y * CanvasRect.sizeDelta.y) - CanvasRect.sizeDelta.y * 0.5f);

			return result;
		}

		private IEnumerator RoutineGenerateNumber (float time)
		{
			float counter = 0;

			while (true)
			{
				// The counter advances at real-time speed and freezes while timeScale is 0.
				if (Time.timeScale > 0)
					counter += Time.deltaTime / Time.timeScale;


				if (counter >= time) 
				{
					Numbers [NumCurrent].Text.fontSize = FontSizeNumber;
					Numbers [NumCurrent].RectTransform.sizeDelta = new Vector2 (TextScaleY, TextScaleY);
					Numbers [NumCurrent].RectTransform.anchoredPosition = new Vector3 (NumX [NumCurrent], 0f, 0f);
					Numbers [NumCurrent].Text.text = damageStr [NumCurrent];

					Numbers [NumCurrent].Show ();
					Numbers [NumCurrent].DamageNumberBounce ();

					NumCurrent--;
					// Stopping by name ends this instance, and a new one then waits NumTimeSpacing
					// before the next digit. For 3 digits, they appear at 0, 0.11 and 0.22 s, and
					// all are hidden at about 1.17 s.
					StopCoroutine (ROUTINE_GENERATE_NUMBER);

					if (NumCurrent >= 0)
					{
						StartCoroutine (ROUTINE_GENERATE_NUMBER, NumTimeSpacing);
					}
					else
					{
						StartCoroutine (RoutineRemoveCounter ());
					}
						
				}
				yield return null;
			}
		}

		private IEnumerator RoutineRemoveCounter ()
		{
			bool isRemovingCounter = true;
			float counter = 0;

			while (isRemovingCounter) 
			{
				if (Time.timeScale > 0)
					counter += Time.deltaTime / Time.timeScale;

				// The whole pool is hidden, not only the digits used, and clearing IsActive ends
				// RoutineUpdatePos on its next frame.
				if (counter >= NumberLifespan) 
				{
					for (int i = 0; i < Numbers.Count; i++) 
					{
						Numbers[i].Hide ();
					}

					IsActive = false;
					isRemovingCounter = false;
				}

				yield return null;
			}
		}

		private IEnumerator RoutineUpdatePos ()
		{
			// The container follows the target every frame until RoutineRemoveCounter clears
			// IsActive.
			IsActive = true;

			while (IsActive)
			{
				UpdatePos ();
				yield return null;
			}
		}

	}
}
