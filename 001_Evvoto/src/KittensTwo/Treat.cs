/*
 * Loot that stands for a treat for one kitten, identified by Code; each property resolves the
 * kitten definition through the injected container on every read, and two treats are equal when
 * their codes match.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Treat : ILoot, ITreat
	{
		#region Dependencies

		[Inject]
		public IDefinitionsContainer DefinitionsContainer{ get; set; }

		#endregion

		#region Stored Properties
		
		[SerializedBasicType]
		public int Code{ get; set; }

		#endregion

		#region Public API

		public Treat() : base()
		{
		}

		/// <summary>
		/// Adds triggered Loot to inventory
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		public void AddToInventory( IInventory inventory){
			// Each treat adds exactly one treat for its kitten.
			inventory.AddTreatsForKitten( Kitten, 1 ); 
		}


		/// <summary>
		/// Required level of kitten 
		/// </summary>
		public uint RequiredLevel{
			get {
				return Kitten.RequiredLevel;
			}
		}

		/// <summary>
		/// Gets the kitten.
		/// </summary>
		/// <value>The kitten.</value>
		public KittenDef Kitten{
			get{
				return DefinitionsContainer.DefinitionWithCode<KittenDef>(Code);
			}
		}

		public string IconName{ 
			get{
				return Kitten.IconName;	
			}
		}

		public string Title{
			get {
				return Kitten.Name;	
			}
		}

		public float DropRate{
			get{
				// Fixed value, so a treat always drops.
				return 1.0f;
			}
		}

		public override bool Equals (object obj)
		{
			if (obj == null) {
				return false;
			} else if (object.ReferenceEquals(this, obj))
				return true;
			else {
				// Exact-type test, so a subclass instance never equals a Treat; GetHashCode uses
				// Code alone to agree with this.
				if (obj.GetType () != typeof(Treat)) {
					return false;
				}
				Treat other = (Treat)obj;
				return Code == other.Code;
			}
		}

		public override int GetHashCode ()
		{
			return Code.GetHashCode();
		}
		#endregion
	}
}
