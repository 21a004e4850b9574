/*
 * Checks that loading a batch of definition specs is all-or-nothing: any malformed spec throws,
 * and the container keeps exactly the definitions it had after start-up.
 */
using System;
using Evvoto.Framework;
using Evvoto.KittensTwo;
using Xunit;

namespace Evvoto.Tests
{
    public class StaticDataTests
    {
        [Fact]
        public void BadDefinitionListIsRefusedWholeAndLeavesTheLoadedDefinitions()
        {
            Game.NewDataFolder();
            Game.Start(1f);
            IDefinitionsContainerLoader loader = Game.Root<IDefinitionsContainerLoader>();
            IDefinitionsContainer container = Game.Root<IDefinitionsContainer>();
            int kittens = container.AllDefinitions<KittenDef>().Count;

            // The well-formed KittenDef entry must not load either, because the unknown NoSuchDef
            // list refuses the whole batch. The next lines try a non-list value, a non-numeric
            // code and a bare number.
            Assert.ThrowsAny<Exception>(() => loader.LoadDefinitionsFromMultipleDefSpecs("{\"KittenDef\":[{\"code\":5000}],\"NoSuchDef\":[]}", container));
            Assert.ThrowsAny<Exception>(() => loader.LoadDefinitionsFromMultipleDefSpecs("{\"KittenDef\":{\"code\":5000}}", container));
            Assert.ThrowsAny<Exception>(() => loader.LoadDefinitionsFromMultipleDefSpecs("{\"KittenDef\":[{\"code\":\"five\"}]}", container));
            Assert.ThrowsAny<Exception>(() => loader.LoadDefinitionsFromMultipleDefSpecs("{\"KittenDef\":[5000]}", container));

            // An unchanged count and no code 5000 show that nothing from the refused batches was
            // kept.
            Assert.Equal(kittens, container.AllDefinitions<KittenDef>().Count);
            Assert.False(container.HasDefinitionWithCode<KittenDef>(5000));
        }
    }
}
