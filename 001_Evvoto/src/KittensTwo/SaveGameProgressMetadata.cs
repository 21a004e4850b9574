/*
 * Builds a metadata snapshot of the current game progress with a property visitor and stamps it
 * with the running game version. It then hands the snapshot to the metadata history, which writes
 * one file per version.
 */
using Evvoto.Framework;
using Evvoto.KittensTwo;
using strange.extensions.command.impl;
using strange.framework.api;
using System;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class SaveGameProgressMetadata : Command
    {
        [Inject]
        public IGameProgress GameProgress { get; set; }

        [Inject]
        public IInstanceProvider InstanceProvider { get; set; }

        [Inject]
        public IGameVersion GameVersion { get; set; }

        [Inject]
        public IMetadataHistory History { get; set; }

        public override void Execute()
        {

            MetadataBuilderPropertiesVisitor visitor = new MetadataBuilderPropertiesVisitor();
            // The visitor walks the progress's serialized properties and accumulates the result in
            // its Metadata.
            GameProgress.AcceptSerializedPropertiesVisitorOnType(visitor, null);

            Debug.Log("*****Metadata built : " + MiniJSON.Json.Serialize(visitor.Metadata));

            IGameProgressMetadata metadata = InstanceProvider.GetInstance<IGameProgressMetadata>();
            // The history keys files by this version, so saving again under the same version
            // replaces the earlier metadata.
            metadata.GameVersion = GameVersion.Version;
            metadata.Metadata = visitor.Metadata;
            History.SaveMetadata(metadata);
        }

    }
}
