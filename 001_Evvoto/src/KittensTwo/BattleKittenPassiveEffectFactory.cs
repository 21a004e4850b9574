/*
 * Builds a kitten's passive skill effect by reflection. The skill's BattleEffectTypeName is
 * prefixed with the Evvoto.KittensTwo namespace and resolved to a Type, which must derive from
 * BattleKittenSkillEffect. The type is then instantiated with the battle kitten as its single
 * constructor argument.
 */
using UnityEngine;
using System;
using strange.extensions.injector.api;
using Evvoto.Framework;


namespace Evvoto.KittensTwo
{
    public class BattleKittenPassiveEffectFactory : IBattleKittenPassiveEffectFactory
    {
        public BattleKittenPassiveEffectFactory()
        {
        }

        public IBattleKittenSkillEffect CreatePassiveSkillEffect(IBattleKitten battleKitten)
        {
            BFDebug.AssertNotNull(battleKitten);
            BFDebug.AssertNotNull(battleKitten.Kitten.PassiveSkill);
            BFDebug.AssertNotNull(battleKitten.Kitten.PassiveSkill.BattleEffectTypeName);

            // E.g. the name AttackBackSkillEffect resolves to
            // Evvoto.KittensTwo.AttackBackSkillEffect; a name with no matching type makes GetType
            // return null.
            string typeName = "Evvoto.KittensTwo." + battleKitten.Kitten.PassiveSkill.BattleEffectTypeName;
            Type type = System.Type.GetType(typeName);
            BFDebug.AssertNotNull(type);
            BFDebug.Assert(type.IsSubclassOf(typeof(BattleKittenSkillEffect)));
            
            object instance = null;

            try
            {
                object[] args = new object[] { battleKitten };
                // The type needs a public constructor taking one argument that accepts an
                // IBattleKitten; otherwise Activator throws, and the catch logs and rethrows.
                instance = Activator.CreateInstance(type, args);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Cannot create passive skill effect, exception: \n" + e);
                throw e;
            }

            BFDebug.AssertNotNull(instance);
            
            return instance as IBattleKittenSkillEffect;
        }
    }
}
