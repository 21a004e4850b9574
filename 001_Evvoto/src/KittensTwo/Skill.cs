/*
 * Skill entity with a persisted level that starts at 1. Its describer is a class named in the
 * definition, created by reflection once and cached; parameters come from the definition's
 * dictionary, and the icon name and attack multiplier are derived from the code and those
 * parameters.
 */
using System;
using System.Linq;
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Skill : GameEntity<SkillDef>, IGameEntity<SkillDef>, ISkill
	{
		#region Stored Properties

		[SerializedBasicType] 
		public uint Level{ get; set; }		
		#endregion
		
		ISkillDescriptor _Descriptor;
		
		private ISkillDescriptor Descriptor{
			get{
				if( _Descriptor == null ){
					
					BFDebug.AssertNotNull( Definition.DescriptorName );
					string typeName = "Evvoto.KittensTwo." + Definition.DescriptorName;
					// Type.GetType with a name lacking an assembly searches only the calling
					// assembly and mscorlib, so the descriptor class must sit beside this one in
					// namespace Evvoto.KittensTwo; it also needs a public parameterless
					// constructor for Activator.CreateInstance.
					Type type = Type.GetType( typeName );
					BFDebug.AssertNotNull( type );
					
					BFDebug.Assert( type.GetInterfaces().ToList().Contains(typeof(ISkillDescriptor))); 
					
					ISkillDescriptor descriptor = (ISkillDescriptor)Activator.CreateInstance( type ); 
					BFDebug.AssertNotNull( descriptor );
					_Descriptor = descriptor;
					
				}
				
				return _Descriptor;
			}
		}
		
		
		
		public string DescriptionFor( IKitten k ){
			BFDebug.AssertNotNull( Descriptor, "Descriptor is null for skill" + this );
			return Descriptor.Describe( this, k );
		}
		
		
		
		
		#region Public API
		
		public Skill() : base()
		{
			Level = 1;
		}
		
		public string IconName{
			get{
				// Codes map by thousand: 30007 gives skill_passive_07, 31005 gives
				// skill_secondary_05 and 32012 gives skill_ultimate_12.
				if (Code < 31000)
					return "skill_passive_" + (Code - 30000).ToString ("00");
				else
					if (Code < 32000)
						return "skill_secondary_" + (Code - 31000).ToString ("00");
					else
						return "skill_ultimate_" + (Code - 32000).ToString ("00");
			}
		}
		
		public T GetParameter<T>( string name ){
			
			BFDebug.AssertNotNull( name );
			BFDebug.AssertNotNull( Definition.Parameters );
			BFDebug.Assert(Definition.Parameters.ContainsKey( name ), "Skill Def [" + Definition.Code + "] does not contain parameter [" + name + "]" );
			object obj = Definition.Parameters[ name ];
			// A boxed double or int cannot unbox straight to float, so floats go through
			// Convert.ToSingle; any other T must match the stored type exactly or the cast throws.
			if( typeof(T) == typeof(float) ){
				obj = Convert.ToSingle( Definition.Parameters[ name ] );
			}
			
			return (T)obj;
		}
		
		public bool HasParameter( string name ){
			BFDebug.AssertNotNull( name );
			BFDebug.AssertNotNull( Definition.Parameters, "Skill has no parameters " + Code );
			return Definition.Parameters.ContainsKey( name );
		}
		
		
		public string BattleEffectTypeName { 
			get {
				
				BFDebug.AssertNotNull( Definition );
				return Definition.BattleEffectTypeName; 
			}
		}
		
		public override string ToString ()
		{
			string defCode = ( Definition != null ) ? "" + Definition.Code : "no definition";
			return string.Format ("[Skill: Def{1} Level={0}]", Level, defCode );
		}
		
		public float AttackMultiplier{
			get{
				BFDebug.Assert( HasParameter("multiplier") ); 
				BFDebug.Assert( HasParameter("level-multiplier") );
				float levelMulti = Constants.SkillEffectParameters.SkillConst * GetParameter<float>("level-multiplier");
				float mulBase=GetParameter<float>("multiplier");
				// With multiplier 1.5 and SkillConst × level-multiplier = 0.05 at Level 3, the
				// result is 1.5 + 0.15 + 0.0001 = 1.6501.
				return mulBase + (levelMulti*Level )  + .0001f;
			}
		}
		
		#endregion
	}
	
}
