/*
 * Heals the kitten by a share of the damage it deals. Without an "attack-type" parameter, every
 * damage event heals. With one, attack signals arm a flag that the next damage event uses up, so
 * only damage that follows the named kind of attack heals.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class LeechHpFromDamageDoneSkillEffect : BattleKittenSkillEffect
  {
    public LeechHpFromDamageDoneSkillEffect(IBattleKitten kitten)
        : base(kitten)
    {
      BFDebug.AssertNotNull(kitten);
      BFDebug.AssertNotNull(kitten.SignalDidDamage);
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("multiplier"));
      BFDebug.Assert(kitten.PassiveSkill.HasParameter("level-multiplier"));

      // The share is multiplier + level-multiplier * SkillConst * level, taken as a fraction of
      // the damage.
      this.Percentage = this.Skill.GetParameter<float>("multiplier") + this.Skill.GetParameter<float>("level-multiplier") * Constants.SkillEffectParameters.SkillConst * this.Skill.Level;
      this.BattleKitten.SignalDidDamage.AddListener(this.OnKittenPerformedAttack);
      if (this.Skill.HasParameter("attack-type"))
      {
        this.AttackType = this.Skill.GetParameter<string>("attack-type");
        this.BattleKitten.SignalPerformedBasicAttack.AddListener(this.OnKittenWillPerformBasicAttack);
        this.BattleKitten.SignalPerformedSpecialAttack.AddListener(this.OnKittenWillPerformSpecialAttack);
        this.BattleKitten.SignalPerformedUltimateAttack.AddListener(this.OnKittenWillPerformUltimateAttack);
      }
      else
      {
        // With no attack type, the flag stays true for the whole life of the effect.
        this.IsAttackTypeCorrect = true;
      }
    }

    float Percentage { get; set; }

    string AttackType { get; set; }

    bool IsAttackTypeCorrect { get; set; }

    /// <summary>
    /// When the finalizer runs, it unsubscribes from the same signals the constructor joined.
    /// </summary>
    ~LeechHpFromDamageDoneSkillEffect()
    {
      this.BattleKitten.SignalDidDamage.RemoveListener(this.OnKittenPerformedAttack);
      if (this.AttackType != null)
      {
        this.BattleKitten.SignalPerformedBasicAttack.RemoveListener(this.OnKittenWillPerformBasicAttack);
        this.BattleKitten.SignalPerformedSpecialAttack.RemoveListener(this.OnKittenWillPerformSpecialAttack);
        this.BattleKitten.SignalPerformedUltimateAttack.RemoveListener(this.OnKittenWillPerformUltimateAttack);
      }
    }

    void OnKittenPerformedAttack(IBattleKitten kitten, uint damage)
    {
      if (this.BattleKitten == kitten && this.IsAttackTypeCorrect)
      {
        // With a Percentage of 0.1, 200 damage heals 20; the 0.0001 nudges the product up before
        // the uint cast truncates.
        var totalHitPointsToRegen = (uint)(0.0001f + damage * this.Percentage);
        kitten.Heal(totalHitPointsToRegen);

        if (this.AttackType != null)
        {
          // Clearing the flag limits a typed leech to one heal per matching attack. The attack
          // signal must fire before the damage signal to arm it again.
          this.IsAttackTypeCorrect = false;
        }
      }
    }

    /// <summary>
    /// Any attack signal overwrites the flag, so an attack of another type, or an attack by another
    /// kitten, disarms it.
    /// </summary>
    bool CheckAttackIsCorrect(IBattleKitten kitten, string attackType)
    {
      var value = this.BattleKitten == kitten && this.AttackType == attackType;
      this.IsAttackTypeCorrect = value;
      return value;
    }

    void OnKittenWillPerformBasicAttack(IBattleKitten kitten)
    {
      this.CheckAttackIsCorrect(kitten, "basic");
    }

    void OnKittenWillPerformSpecialAttack(IBattleKitten kitten)
    {
      this.CheckAttackIsCorrect(kitten, "special");
    }

    void OnKittenWillPerformUltimateAttack(IBattleKitten kitten)
    {
      this.CheckAttackIsCorrect(kitten, "ultimate");
    }
  }
}
