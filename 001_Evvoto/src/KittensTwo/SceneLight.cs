/*
 * Dims the main light and raises the highlight light together, so a highlighted kitten stands out
 * on a darker stage. Both changes are linear tweens, and the two intensities always add up to 1.
 */
using Evvoto.Framework;
using UnityEngine;

namespace Evvoto.KittensTwo
{
    public class SceneLight : InjectedView, ISceneLight
    {
        private const float DarkIntensity = .25f;

        [SerializeField] private Light _MainLight;
        [SerializeField] private Light _HighlightLight;

        public Light MainLight { get { return _MainLight; } }
        public Light HighlightLight { get { return _HighlightLight; } }

        protected override void Awake()
        {
            base.Awake();
            BFDebug.AssertNotNull(MainLight);
            BFDebug.AssertNotNull(HighlightLight);
            // The highlight starts off, matching the main light at its full value of 1.
            HighlightLight.intensity = 0;
        }

        /// <summary>
        /// Tweens the main light from 1 to 0.25, so the highlight climbs from 0 to 0.75. Its local
        /// rotation is reset before the tween starts.
        /// </summary>
        public void DarkenStage(float darkenTime)
        {
            HighlightLight.transform.localEulerAngles = Vector3.zero;
            LeanTween.value(gameObject, 1, DarkIntensity, darkenTime)
                .setEase(LeanTweenType.linear)
                .setOnUpdate((float val) =>
                    {
                        UpdateLightIntensity(val);
                    }
                );
        }

        /// <summary>
        /// The reverse tween: the main light goes from 0.25 back to 1 and the highlight from 0.75
        /// back to 0.
        /// </summary>
        public void LightenStage(float lightenTime)
        {
            LeanTween.value(gameObject, DarkIntensity, 1, lightenTime)
                .setEase(LeanTweenType.linear)
                .setOnUpdate((float val) =>
                {
                    UpdateLightIntensity(val);
                }
                );
        }

        public void SetRotationOfMainLight(Quaternion rot)
        {
            MainLight.transform.rotation = rot;
        }

        public void SetRotationOfHighlightLight(Quaternion rot)
        {
            HighlightLight.transform.rotation = rot;
        }

        /// <summary>
        /// The highlight is always 1 minus the main intensity, so one value drives both lights.
        /// </summary>
        private void UpdateLightIntensity(float intensity)
        {
            MainLight.intensity = intensity;
            float newHighlightIntensity = 1f - intensity;
            HighlightLight.intensity = newHighlightIntensity;
        }
    }
}
