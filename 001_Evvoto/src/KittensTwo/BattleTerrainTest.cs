/*
 * Test harness for a battle scene: on wake it sets up the battle camera and spreads four cats in a
 * row; each frame the horizontal axis moves the camera target, and the cats are pulled along to
 * stay in front of it.
 */
using UnityEngine;

namespace Evvoto.KittensTwo
{
	public class BattleTerrainTest : MonoBehaviour
	{
		private BattleCam Cam { get; set; }
		private GameObject[] Cats { get; set; }

		void Awake()
		{
			Cam = GameObject.FindWithTag ("MainCamera").GetComponent<BattleCam> ();
			Cam.Initiate ();
			Cam.SetToDefaultView (0);

			Cats = new GameObject[4];
			for (int i = 0; i < Cats.Length; i++)
			{
				Cats [i] = GameObject.Find ("Cat " + i);
				Cats[i].transform.position = new Vector3(GetSpacedPosition(i, Cats.Length, 8.25f), 0, 0);
			}
		}

		void Update()
		{
			var mov = Input.GetAxis("Horizontal");
			Cam.PosTarget += Vector3.forward * mov * Time.deltaTime * 50f;

			for(int i = 0; i < Cats.Length; i++)
			{
				// Keeps each cat's x spacing but holds it on the ground and 35 units ahead of the
				// camera's current z.
				Cats [i].transform.position = new Vector3 (Cats[i].transform.position.x, 0, Cam.transform.position.z + 35);
			}
		}

		private float GetSpacedPosition(int i, int total, float spacing)
		{
			var position = 0f;
			// Centres the row on zero: with total 4 and spacing 8.25, i=0 gives -12.375 and i=3
			// gives 12.375.
			position = (i * spacing) - spacing * total * 0.5f + spacing * 0.5f;

			return position;
		}
	}
}
