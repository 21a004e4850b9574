/*
 * Holds the injected game progress. Execute has no statements, so running this command leaves the
 * progress as it is.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using strange.extensions.command.impl;
using Evvoto.KittensTwo;

namespace Evvoto.KittensTwo
{
    public class UpdateDataCommand : Command
    {

        [Inject]
        public IKTGameProgress GameProgress { get; set; }

        public override void Execute()
        {

            
        }



        private List<PropertyInfo> PropertiesToUpdate
        {
            // Returns a new empty list on each read.
            get
            {
                return new List<PropertyInfo>();
            }
        }
    }

}
