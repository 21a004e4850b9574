/*
 * Fills a two-placeholder localized description from magical damage, with the smaller value first.
 * {0} is a quarter of the multiplier times the magical attack, and {1} is the full value; 2 and 50
 * give "25.00" and "100.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class Skill32023Descriptor : ISkillDescriptor
  {
    public Skill32023Descriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.MagicalAttack * 0.25f).ToString("0.00") + "</color>";
      var multiplierText2 = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.MagicalAttack).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText, multiplierText2);
    }
  }
}
