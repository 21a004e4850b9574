/*
 * Creates the loading context in Awake, passing this view as its root.
 */
using UnityEngine;
using Evvoto.Framework;
using strange.extensions.context.impl;
using strange.framework.api;

namespace Evvoto.KittensTwo
{
    public class LoadingContextView : ContextView
    {
        void Awake()
        {
            context = new LoadingContext(this);
        }
    }
}
