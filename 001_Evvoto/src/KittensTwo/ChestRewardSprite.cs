/*
 * Animates a UI reward icon as a thrown object: it moves across a ground plane in Position while a
 * separate HeightY is added on top, bouncing under gravity until the bounces die out, then slides
 * to a stop, fades and destroys its GameObject. Awake caches the components that Initiate and
 * Update rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{

	public class ChestRewardSprite : MonoBehaviour
	{

		#region Internal state

		RectTransform RectTransform{ get; set; }

		Image Image{ get; set; }
		
		BFSprite Icon{ get; set; }

		Vector2 Velocity{ get; set; }

		float SpeedY{ get; set; }
		
		float HeightY{ get; set; }
		
		const float Grav = 430.0F;
		
		Vector2 Position { get; set; }
		
		bool Sliding { get; set; }

		#endregion

		#region Unity API

		void Awake(){
			RectTransform = GetComponent<RectTransform>();
			
			Image = GetComponent<Image>();

			Icon = GetComponent<BFSprite>();
		}

		public void Initiate( string spriteName, Vector2 pos ){

			Position = pos;
			RectTransform.anchoredPosition = Position;
			Icon.ReloadWithName(spriteName, null);
			SpeedY = Random.Range( 160.0f, 190.0f );
			
			// Direction is -160° ± 25°, so -185° to -135°; at -160° it is about (-0.94, -0.34),
			// heading left and slightly down.
			float rawAngle = Random.Range( -25.0f, 25.0f )  - 160.0f;
			float angle = rawAngle * Mathf.Deg2Rad;
			var moveDir = new Vector2( Mathf.Cos( angle ), Mathf.Sin( angle ) );
			
			float speed = Random.Range( 75.0f, 125.0f );
			
			Velocity = moveDir * speed;
		}


		void Update () {
			
			Position += Velocity * Time.deltaTime;
			
			if( !Sliding ){
				HeightY += SpeedY * Time.deltaTime;
				
				SpeedY -= Time.deltaTime * Grav;
				
				// Bounces only on the way down: upward speed becomes 45% of the impact speed and
				// ground speed drops by 25%; an impact near 175 rebounds at about 79, then 35, 16,
				// 7, and the first rebound under 15 starts sliding.
				if ( HeightY <= 0 && SpeedY < 0){
					SpeedY *= -0.45f;
					Velocity *= 0.75f;
					HeightY = 0;
					
					if( SpeedY < 15.0f ){
						Sliding = true;
						SpeedY = 0;
						StartCoroutine( RoutineFadeOutDelay() );
					}
				}
			} else {
				Velocity = Vector2.MoveTowards( Velocity, Vector2.zero, Time.deltaTime*25.0f );
			}
			RectTransform.anchoredPosition = Position + (Vector2.up*HeightY);
		}
		#endregion
		
		#region Internal API

		IEnumerator RoutineFadeOutDelay()
		{
			yield return new WaitForSeconds( 2.0f );
			StartCoroutine( RoutineFadeOut() );
		}


		IEnumerator RoutineFadeOut()
		{
			float duration = 1.1f;
			
			float timer = 0f;
			
			while (timer < 1f)
			{
				timer = Mathf.MoveTowards(timer, 1f, Time.deltaTime / duration);
				float alpha = Mathf.Lerp(1f, 0f, timer );
				Image.color = new Color(1f, 1f, 1f, alpha);
				yield return null;
			}

			Destroy(gameObject);
		}



		#endregion
	}
		

}
