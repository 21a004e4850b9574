/*
 * Shows the raw attack multiplier in a localized description, in green with two decimals, so 1.5
 * appears as "1.50"; the kitten is not used.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class MultiplierSkillDescriptor : ISkillDescriptor
  {
    public MultiplierSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.NotUsed(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      var multiplierText = "<color=#008000ff>" + skill.AttackMultiplier.ToString("0.00") + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
