/*
 * Heals the kitten by a fixed share of its total hit points each time it performs a basic, special
 * or ultimate attack. The constructor computes the share and subscribes one handler to all three
 * attack signals, and the finalizer removes them again.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class RegenerateHPOnAttackSkillEffect : BattleKittenSkillEffect
  {
    public RegenerateHPOnAttackSkillEffect(IBattleKitten kitten)
        : base(kitten)
    {
      BFDebug.AssertNotNull(kitten);
      BFDebug.AssertNotNull(kitten.SignalPerformedBasicAttack);
      BFDebug.AssertNotNull(kitten.SignalPerformedSpecialAttack);
      BFDebug.AssertNotNull(kitten.SignalPerformedUltimateAttack);
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("level-multiplier"));

      // The share is multiplier + level-multiplier * SkillConst * level, taken as a fraction of
      // total HP.
      this.Percentage = this.Skill.GetParameter<float>("multiplier") + this.Skill.GetParameter<float>("level-multiplier") * Constants.SkillEffectParameters.SkillConst * this.Skill.Level;
      this.BattleKitten.SignalPerformedBasicAttack.AddListener(this.OnKittenPerformedAttack);
      this.BattleKitten.SignalPerformedSpecialAttack.AddListener(this.OnKittenPerformedAttack);
      this.BattleKitten.SignalPerformedUltimateAttack.AddListener(this.OnKittenPerformedAttack);
    }

    float Percentage { get; set; }

    ~RegenerateHPOnAttackSkillEffect()
    {
      this.BattleKitten.SignalPerformedBasicAttack.RemoveListener(this.OnKittenPerformedAttack);
      this.BattleKitten.SignalPerformedSpecialAttack.RemoveListener(this.OnKittenPerformedAttack);
      this.BattleKitten.SignalPerformedUltimateAttack.RemoveListener(this.OnKittenPerformedAttack);
    }

    void OnKittenPerformedAttack(IBattleKitten kitten)
    {
      // Attacks reported for other kittens are ignored.
      if (this.BattleKitten == kitten)
      {
        // With 1000 total HP and a share of 0.05, the heal is 50; the 0.0001 keeps float error
        // from truncating it to 49.
        var totalHitPointsToRegen = (uint)(0.0001f + kitten.Kitten.TotalHitPoints * this.Percentage);
        kitten.Heal(totalHitPointsToRegen);
      }
    }
  }
}
