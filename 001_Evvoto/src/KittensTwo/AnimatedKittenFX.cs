/*
 * Loads the menu version of a kitten's prefab, chosen by its definition code, prepares it for menu
 * display and keeps it as a child of this object, exposed through Kitten.
 */
using UnityEngine;
using Evvoto.KittensTwo;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class AnimatedKittenFX : MonoBehaviour{
		
		public GameObject Kitten{ get; private set; }
		
		public void StartUp( IKitten kitten, IGameObjectsFactory gameObjectsFactory){

			
			var kittenPath = Path.ForPrefab("Menu Kittens");
			var kittenName = "MenuKitten_" + kitten.Definition.Code;
			kittenPath = Path.Combine(kittenPath, kittenName);
			
			GameObject versionKittenTemplate = gameObjectsFactory.InstantiatePrefab( kittenPath, null );
			
			MenuKitten mk = versionKittenTemplate.GetComponent< MenuKitten>();
			mk.InitiateForMenu();

			// The instance keeps its world position here, since SetParent defaults to
			// worldPositionStays.
			versionKittenTemplate.transform.SetParent( transform );
			
			Kitten = versionKittenTemplate;
			
		}
	}
		

}
