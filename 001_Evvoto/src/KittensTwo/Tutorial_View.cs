/*
 * Base screen for tutorials. It fades its images and texts in on start and types its text one
 * character at a time. Taps or the back button first finish the text and then, unless the tutorial
 * is mandatory, close the screen.
 */
using UnityEngine;
using Evvoto.Framework;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
    public class Tutorial_View : ScreenView
    {

        protected string Text { get; set; }
        protected bool TextCompleted { get; set; }

        protected bool IsMandatory { get; set; }

        protected override void Start()
        {
            base.Start();

            // When time is paused, the fade is skipped and elements keep their own colors.
            if (Time.timeScale > 0.0001f)
            {
                foreach (Image i in gameObject.GetComponentsInChildren<Image>())
                {
                    // Each element's color is saved, set to clear, then tweened back over 0.15 s
                    // after a 0.35 s delay.
                    Color c = i.color;
                    i.color = Color.clear;
                    LeanTween.color(i.rectTransform, c, 0.15f).setDelay(0.35f);
                }

                foreach (Text t in gameObject.GetComponentsInChildren<Text>())
                {
                    Color c = t.color;
                    t.color = Color.clear;
                    LeanTween.textColor(t.rectTransform, c, 0.15f).setDelay(0.35f);
                }
            }

        }

        /// <summary>
        /// The first call finishes the text, and a later call closes the screen unless IsMandatory
        /// is set.
        /// </summary>
        public void SpeedUp()
        {
            if (!TextCompleted)
            {
                CompleteText();
            }
            else if ( ! IsMandatory )
            {
                Close();
            }
        }

        protected void CompleteText() 
        {
            if (TextLabel!= null)
            {
                TextLabel.text = Text;
            }
            TextCompleted = true;
        }

        protected void ShowText(string text)
        {

            if (TextLabel != null)
            {
                TextLabel.text = string.Empty;
                Text = text;
                // The first character appears after 0.2 s. Without a TextLabel, nothing is shown
                // and TextCompleted keeps its value.
                Invoke("ShowChar", 0.2f);
                TextCompleted = false;
            }
        }

        private void ShowChar() 
        {
            // Grows the label by one character every 0.025 s. A 40-character text ends at 0.2 +
            // 39×0.025 = 1.175 s, and the next call sets TextCompleted. Because this reads the
            // label's current length, a CompleteText that filled the label makes the pending call
            // stop the chain.
            int l = TextLabel.text.Length + 1;
            if ( l <= Text.Length)
            {
                TextLabel.text = Text.Substring(0,l);
                Invoke("ShowChar", 0.025f);
            }
            else 
            {
                TextCompleted = true;
            }
        }

        /// <summary>
        /// Empty on purpose, so tutorials open without a sound.
        /// </summary>
        public override void PlayOpeningSound()
        {
            
        }

        [SerializeField]
        protected Text TextLabel;

        public override void BackButtonPushed()
        {
            SpeedUp();
        }
    }
}
