/*
 * Declares a battle kitten effect that also exposes an associated skill.
 */
namespace Evvoto.KittensTwo {
    public interface IBattleKittenSkillEffect : IBattleKittenEffect {
        ISkill Skill { get; }
    }
}
