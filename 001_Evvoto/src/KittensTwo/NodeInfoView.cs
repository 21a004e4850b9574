/*
 * A map node that exposes its serialized location code and a position. Position reads the
 * transform until something assigns it. From then on it returns the assigned value, ignores
 * transform movement and has no way to clear.
 */
using Evvoto.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class NodeInfoView : Evvoto.Framework.InjectedView, INodeInfo
    {
        [SerializeField] private uint Location;

        public uint LocationCode { get  { return Location; } }

        private Vector3 PositionReset {get;set;}
        private bool PositionWasReset {get;set;}

        public Vector3 Position
        {
            get
            {
                if (PositionWasReset)
                    return PositionReset;
                else
                    return transform.position;
            }
            set
            {
                PositionWasReset = true;
                PositionReset = value;
            }
        }
    }
}
