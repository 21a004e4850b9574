/*
 * Quest entity whose completion is not stored but worked out on every read from its definition,
 * the injected hero and world.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Quest : GameEntity<QuestDef>, IGameEntity<QuestDef>, IQuest
	{
		[Inject]
		public IWorld World { get; set; }

		[Inject]
		public IHero Hero { get; set; }

		#region Public API

		public Quest() : base() { }

		public bool IsCompleted{
			get{
				return Definition.CompletedFor( Hero, World );
			}
		}
		#endregion
	}
}
