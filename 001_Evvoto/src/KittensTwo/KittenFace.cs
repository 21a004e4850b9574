/*
 * Switches a kitten's facial expression by moving the eyes texture offset and swapping the mouth
 * texture, and blinks on its own while the expression is NORMAL. KittenBody calls Initiate once
 * with its eyes and mouth definitions; after that SetExpression acts only when the expression
 * differs.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Describes the current position of the UV expression map.
	/// </summary>
	public class KittenFace : MonoBehaviour
	{
		MeshDefinition Eyes { get; set;}
		MeshDefinition Mouth { get; set;}

		ExpressionType      ExpressionCurrent { get; set;}
		Texture2D           MouthClosedTexture { get; set;}
		Texture2D           MouthOpenTexture { get; set;}

		const string BLINK_UPDATE = "BlinkUpdate";

		/// <summary>
		/// Initiate calls SetExpressionPrivate directly so NORMAL is applied and blinking starts
		/// even if ExpressionCurrent's default value already equals NORMAL.
		/// </summary>
		public void Initiate(MeshDefinition eyes, MeshDefinition mouth, Texture2D mouthClosedTexture,  Texture2D mouthOpenTexture)
		{
			Eyes = eyes;
			Mouth = mouth;
			MouthClosedTexture = mouthClosedTexture;
			MouthOpenTexture = mouthOpenTexture;

			// At half scale on both axes each offset below picks one quarter of the eyes texture:
			// (0, 0.5) open, (0.5, 0.5) half open, (0, 0) closed, (0.5, 0) shocked.
			Eyes.SetTextureScale(new Vector2(0.5f, 0.5f));
			
			// Set default expression. 
			SetExpressionPrivate(ExpressionType.NORMAL);
		}

		/// <summary>
		/// Change the UV Map of the mesh created for the eyes.
		/// </summary>
		/// <param name="newExpression">New expression type.</param>
		public void SetExpression (ExpressionType newExpression)
		{
			// Skipping an unchanged expression keeps repeated NORMAL calls from starting a second
			// blink coroutine.
			if ( ExpressionCurrent != newExpression)
			{
				SetExpressionPrivate(newExpression);
			}
		}

		/// <summary>
		/// Sets the expression privately, where "private" means called from inside KittenView to initiate default expressions.
		/// </summary>
		/// <param name="newExpression">New expression.</param>
		private void SetExpressionPrivate(ExpressionType newExpression)
		{
			if (newExpression == ExpressionType.NORMAL)
			{
				StartCoroutine(BLINK_UPDATE);
			}
			else
			{
				// Stopping the blink matters here, because a running blink would otherwise
				// overwrite the new expression's eye offset when it closes or reopens the eyes.
				StopCoroutine(BLINK_UPDATE);
			}

			switch (newExpression)
			{
			case ExpressionType.NORMAL:
				SetEyesToOpen();
				SetMouthToClosed();
				break;
			case ExpressionType.HURT:
				SetEyesToClosed();
				SetMouthToClosed();
				break;
			case ExpressionType.SHOCKED:
				SetEyesToShocked();
				SetMouthToClosed();
				break;
			case ExpressionType.HAPPY:
				SetEyesToOpen();
				SetMouthToOpen();
				break;
			case ExpressionType.ANGRY:
				SetEyesToHalfOpen();
				SetMouthToOpen();
				break;
			case ExpressionType.CHEEKY:
				SetEyesToHalfOpen();
				SetMouthToClosed();
				break;
			case ExpressionType.MEOW:
				SetEyesToClosed();
				SetMouthToOpen();
				break;
			}

			ExpressionCurrent = newExpression;
		}

		private void SetEyesToOpen() 		
		{ 
			Eyes.SetTextureOffset(new Vector2(0f, 0.5f));
		}
		
		private void SetEyesToHalfOpen() 	
		{ 
			Eyes.SetTextureOffset( new Vector2(0.5f, 0.5f));
		}
		
		private void SetEyesToClosed() 	
		{ 
			Eyes.SetTextureOffset( Vector2.zero);
		}
		
		private void SetEyesToShocked() 	
		{ 
			Eyes.SetTextureOffset( new Vector2(0.5f, 0.0f));
		}
		
		private void SetMouthToOpen()		
		{ 
			Mouth.SetTexture(MouthOpenTexture);
		}
		
		private void SetMouthToClosed()	
		{ 
			Mouth.SetTexture(MouthClosedTexture);
		}

		/// <summary>
		/// Blinking animation loop.
		/// </summary>
		private IEnumerator BlinkUpdate()
		{
			const float BLINK_TIME = 0.075f;
			const float MIN_WAIT = 2.5f;
			const float MAX_WAIT = 5.0f;
			
			float blinkCounter = 0;
			float blinkTarget = UnityEngine.Random.Range(MIN_WAIT, MAX_WAIT);
			bool blinking = false;
			
			while (true)
			{
				// Time.deltaTime is scaled, so the timer stops while PauseView holds
				// Time.timeScale at 0.
				blinkCounter += Time.deltaTime;	
				
				if (blinking == false)
				{
					if (blinkCounter >= blinkTarget)
					{
						blinkCounter = 0;
						blinking = true;
						SetEyesToClosed();
					}
				}
				else
				{
					if (blinkCounter >= BLINK_TIME)
					{
						// The counter is not reset here, so a next wait of 3 seconds is measured
						// from about 0.075 and ends roughly 2.925 seconds after the eyes reopen.
						blinking = false;
						blinkTarget = UnityEngine.Random.Range(MIN_WAIT, MAX_WAIT);
						SetEyesToOpen();
					}
				}

				yield return null;
			}
		}
	}
}
