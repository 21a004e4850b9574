/*
 * Builds a localized skill description whose single placeholder is filled with the skill's level
 * in green rich text.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class ChanceBasedSkillDescriptor : ISkillDescriptor
  {
    public ChanceBasedSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      BFDebug.NotUsed(kitten);

      var format = Language.Get("SkillDescriptionFormat_" + skill.Definition.Code);
      // The level itself is shown here, not the attack multiplier.
      var multiplierText = "<color=#008000ff>" + skill.Level + "</color>";
      return string.Format(format, multiplierText);
    }
  }
}
