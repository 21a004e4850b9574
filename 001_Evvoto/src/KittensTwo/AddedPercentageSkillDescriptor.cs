/*
 * Turns a skill's attack multiplier into a localized description that shows the bonus above 1 as a
 * percentage, wrapped in a green rich-text color tag.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class AddedPercentageSkillDescriptor : ISkillDescriptor
  {
    public AddedPercentageSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.NotUsed(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      // A multiplier of 1.25 gives (0.25 * 100), shown as "25.00".
      var multiplierText = "<color=#008000ff>" + ((skill.AttackMultiplier - 1) * 100).ToString("0.00") + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
