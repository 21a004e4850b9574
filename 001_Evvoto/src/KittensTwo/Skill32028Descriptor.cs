/*
 * Fills a two-placeholder localized description from magical damage. {0} is the attack multiplier
 * times the magical attack, and {1} is one and a half times that; 2 and 50 give "100.00" and
 * "150.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class Skill32028Descriptor : ISkillDescriptor
  {
    public Skill32028Descriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.MagicalAttack).ToString("0.00") + "</color>";
      var multiplierText2 = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.MagicalAttack * 1.5f).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText, multiplierText2);
    }
  }
}
