using UnityEngine;
using strange.extensions.context.impl;

namespace Evvoto.KittensTwo {
    public class RegionContextView: ContextView
    {
        // View that contains the RegionContext, such as Region900Home.

        public RegionContextView()
        {

        }
        void Awake()
        {
            // Built in Awake so the context exists before any Start in the scene runs.
            context = new RegionContext(this);
        }


    }
}
