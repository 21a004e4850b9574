/*
 * Declares a factory that creates the passive skill effect for a given battle kitten.
 */
namespace Evvoto.KittensTwo {
    public interface IBattleKittenPassiveEffectFactory {
        IBattleKittenSkillEffect CreatePassiveSkillEffect(IBattleKitten kitten);
    }
}
