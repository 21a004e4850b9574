/*
 * Fallback describer that returns the same unlocalized "Generic Skill" text for every skill and
 * ignores the kitten.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class GenericSkillDescriptor : ISkillDescriptor
  {
    public GenericSkillDescriptor()
    {
    }

    public string Describe(ISkill skill, IKitten kitten)
    {
      BFDebug.AssertNotNull(skill);
      return "Generic Skill";
    }
  }
}
