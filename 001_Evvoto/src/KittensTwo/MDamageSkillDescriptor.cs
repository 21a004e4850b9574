/*
 * Fills a localized description with the skill's magical damage, the attack multiplier times the
 * kitten's magical attack, in green; a multiplier of 1.5 with an attack of 80 shows "120.00".
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class MDamageSkillDescriptor : ISkillDescriptor
  {
    public MDamageSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + (skill.AttackMultiplier * kitten.MagicalAttack).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
