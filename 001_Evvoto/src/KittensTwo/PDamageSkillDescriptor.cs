/*
 * Fills a localized description with the skill's physical damage, the attack multiplier times the
 * kitten's physical attack, in green with two decimals; a multiplier of 2 with an attack of 45
 * shows "90.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class PDamageSkillDescriptor : ISkillDescriptor
  {
    public PDamageSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.AssertNotNull(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.PhysicalAttack).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
