/*
 * A base view whose four service properties are filled by the framework's [Inject] injection, so
 * subclasses reach the instance provider, screen factory, game objects factory and sound player
 * without looking them up. Start runs the base view's startup and then asserts that two of these
 * services were set. Visible and Position map straight onto the GameObject's active flag and its
 * RectTransform anchored position.
 */
using UnityEngine;


namespace Evvoto.Framework
{
    /// <summary>
    /// Injected view have reference to game frameworl Injector, that allows reusing the same Injector object in new game scenes.
    /// </summary>
    public class InjectedView : strange.extensions.mediation.impl.View
    {
        public InjectedView() : base()
        {
        }

        [Inject]
        public ICrossContextInstanceProvider InstanceProvider { get; set; }

        [Inject]
        public IScreenFactory ScreenFactory { get; set; }

        [Inject]
        public IGameObjectsFactory GameObjectsFactory { get; set; }

        [Inject]
        public ISoundPlayer SoundPlayer { get; set; }        

        protected override void Start()
        {
            base.Start();

            // Only these two services are checked here; a missing screen factory or sound player
            // does not trip the assert.
            if (InstanceProvider == null || GameObjectsFactory == null)
            {
                BFDebug.Assert(false);
            }
        }

        protected virtual void Update()
        {
        }

        #region IUIElement

        /// <summary>
        /// Reads activeSelf, so it can be true while an inactive parent keeps the view hidden.
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }

        public Vector2 Position
        {
            get
            {
                return GetComponent<RectTransform>().anchoredPosition;
            }
            set
            {
                GetComponent<RectTransform>().anchoredPosition = value;
            }
        }
        #endregion
    }
}
