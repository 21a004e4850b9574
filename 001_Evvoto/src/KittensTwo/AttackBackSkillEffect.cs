/*
 * Passive skill that answers each attack the owning kitten receives with a response attack on the
 * attacker. The response is scaled by a percentage fixed at construction from the skill's
 * parameters and level.
 */
namespace Evvoto.KittensTwo
{
	using Evvoto.Framework;

	public class AttackBackSkillEffect : BattleKittenSkillEffect
	{
        public AttackBackSkillEffect(IBattleKitten kitten) : base(kitten)
		{
			BFDebug.AssertNotNull(kitten);
			BFDebug.AssertNotNull(kitten.SignalReceivedAttack);
			BFDebug.Assert(kitten.PassiveSkill.HasParameter("multiplier"));
			BFDebug.Assert(kitten.PassiveSkill.HasParameter("level-multiplier"));
			// Percentage = multiplier + level-multiplier × SkillConst × Level; e.g. multiplier 0.5
			// and level-multiplier 0.1, with SkillConst times Level equal to 3, gives 0.8.
			this.Percentage = this.Skill.GetParameter<float>("multiplier") + this.Skill.GetParameter<float>("level-multiplier") * Constants.SkillEffectParameters.SkillConst * this.Skill.Level;
			this.BattleKitten.SignalReceivedAttack.AddListener(this.OnKittenReceivedAttack);
		}

        private float Percentage { get; set; }

        ~AttackBackSkillEffect()
        {
            this.BattleKitten.SignalReceivedAttack.RemoveListener(this.OnKittenReceivedAttack);
        }

        private void OnKittenReceivedAttack(IBattleKitten kitten, IBattleKitten attacker, uint damage, bool isFinal)
		{

            if (this.BattleKitten == kitten)
			{
                // A 100-damage hit with Percentage 0.8 returns 80; the uint cast drops any
                // fraction.
                attacker.ReceiveResponseAttack((uint)(damage * this.Percentage), kitten);
			}
		}
	}
}
