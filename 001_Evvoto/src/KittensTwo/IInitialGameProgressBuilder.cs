/*
 * Declares a builder that fills a game progress with its initial hero, bank, merchant and world.
 */
namespace Evvoto.KittensTwo {
    public interface IInitialGameProgressBuilder {

        void BuildInitialGameProgress(IKTGameProgress gp);

        void BuildHero(IKTGameProgress gp);

        void BuildBank(IKTGameProgress gp);

        void BuildMerchant(IKTGameProgress gp);

        void BuildWorld(IKTGameProgress gp);
    }

}
