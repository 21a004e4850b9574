/*
 * Base for passive skill effects: it asserts that the kitten has a passive skill and exposes that
 * skill as Skill.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
    public abstract class BattleKittenSkillEffect : BattleKittenEffect, IBattleKittenSkillEffect
    {
        public BattleKittenSkillEffect(IBattleKitten kitten) : base(kitten)
        {
            BFDebug.AssertNotNull(kitten, "kitten is null");
            BFDebug.AssertNotNull(kitten.PassiveSkill, "kitten Skill is null");
        }
        #region IBattleKittenSkillEffect implementation

        public ISkill Skill {
            get {
                // Read from the kitten on every access rather than cached.
                return BattleKitten.PassiveSkill;
            }
        }

        #endregion
    }
}
