/*
 * Hands escaping from the current battle to the injected IBattle.
 */
namespace Evvoto.KittensTwo
{
	using strange.extensions.command.impl;
	using UnityEngine;
	
	public class EscapeBattleCommand : Command
	{
		[Inject] public IBattle Battle { get; set; }
		
		public override void Execute()
		{
			Battle.Escape();
		}
	}
}
