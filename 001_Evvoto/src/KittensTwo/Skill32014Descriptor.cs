/*
 * Fills a two-placeholder localized description from physical damage. {0} is the attack multiplier
 * times the physical attack, and {1} is twice that; a multiplier of 1.5 with an attack of 40 gives
 * "60.00" and "120.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class Skill32014Descriptor : ISkillDescriptor
  {
    public Skill32014Descriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.AssertNotNull(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.PhysicalAttack).ToString("0.00") + "</color>";
      var multiplierText2 = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.PhysicalAttack * 2).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText, multiplierText2);
    }
  }
}
