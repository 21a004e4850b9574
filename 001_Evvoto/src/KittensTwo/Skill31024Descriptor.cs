/*
 * Fills a two-placeholder localized description from physical damage. {0} is the attack multiplier
 * times the physical attack, and {1} is half of that; a multiplier of 2 with an attack of 100
 * gives "200.00" and "100.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class Skill31024Descriptor : ISkillDescriptor
  {
    public Skill31024Descriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.AssertNotNull(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.PhysicalAttack).ToString("0.00") + "</color>";
      var multiplierText2 = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.PhysicalAttack * 0.5f).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText, multiplierText2);
    }
  }
}
