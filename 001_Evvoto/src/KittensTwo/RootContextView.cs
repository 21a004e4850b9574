/*
 * On Awake, creates the RootContext for this view and keeps its GameObject alive across scene
 * loads.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class RootContextView : strange.extensions.context.impl.ContextView
    {
        void Awake()
        {
            this.context = new RootContext(this);
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
