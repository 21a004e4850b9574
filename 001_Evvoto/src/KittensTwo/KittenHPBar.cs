/*
 * Keeps a small HP bar over one battle kitten, placed on the canvas from the kitten's world
 * position. Initiate must run first: it caches components and the kitten, which Cam is read
 * through. Each HP update shows the bar, animates it to the new value and hides it 1.5 s after the
 * latest update.
 */
using Evvoto.Framework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class KittenHPBar : MonoBehaviour
    {
        private const string ROUTINE_HP_BAR_APPEAR = "RoutineHPBarAppear";

        [SerializeField] private ProgressBar ProgressBar;

        private RectTransform RectTransform { get; set; }
        private RectTransform CanvasRect { get; set; }
        private Image Image { get; set; }
        /// <summary>
        /// Read through the kitten view's battle screen, so it works only after Initiate has stored
        /// that view.
        /// </summary>
        private IBattleCam Cam { get { return BattleKittenView.BattleView.Cam; } }
        private BattleKittenView BattleKittenView { get; set; }

        public void Initiate(BattleKittenView battleKittenView, BattleView battleView)
        {
            RectTransform = GetComponent<RectTransform>();
            Image = GetComponent<Image>();
            BattleKittenView = battleKittenView;
            ProgressBar.NonAnimatedCurrentProgress = 1;
            CanvasRect = battleView.TheCanvasRect;
            Hide();
        }

        public void BattleStarted(BattleView battleView)
        {
            transform.SetParent(battleView.transform);
            transform.localPosition = Vector3.zero;
            transform.localScale = new Vector3(1, 1, 1);
            CanvasRect = battleView.TheCanvasRect;
        }

        public void UpdatePosition()
        {
            // Aims 10 world units above the kitten so the bar floats over it.
            Vector3 pos = BattleKittenView.Position + Vector3.up * 10;
            Vector2 viewPos = WorldToCanvasPoint(pos);
            RectTransform.anchoredPosition = viewPos;
        }

        public void UpdateHP(float newValue)
        {
            // Stopping the pending hide before restarting it means only the latest update's 1.5 s
            // timer can hide the bar. Stopping by name works because the routine is also started
            // by name.
            StopCoroutine(ROUTINE_HP_BAR_APPEAR);
            Show();
            ProgressBar.AnimateProgress(ProgressBar.CurrentProgress, newValue);
            StartCoroutine(ROUTINE_HP_BAR_APPEAR);
        }

        /// <summary>
        /// Turns a 0..1 viewport point into a canvas position centred on zero: with a canvas 1080
        /// wide, viewport x 0.75 gives 810 - 540 = 270.
        /// </summary>
        private Vector2 WorldToCanvasPoint(Vector3 pos)
        {
            BFDebug.AssertNotNull(Cam);
            Vector2 canvasPos = Vector2.zero;
            Vector2 viewPos = Cam.GetViewportPoint(pos);
            canvasPos = new Vector2(((viewPos.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)),
            ((viewPos.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
            return canvasPos;
        }

        private IEnumerator RoutineHPBarAppear()
        {
            yield return new WaitForSeconds(1.5f);
            Hide();
        }

        private void Show()
        {
            ProgressBar.Visible = true;
            Image.enabled = true;
        }

        private void Hide()
        {
            ProgressBar.Visible = false;
            Image.enabled = false;
        }
    }
}
