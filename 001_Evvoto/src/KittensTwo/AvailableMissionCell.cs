/*
 * Table cell showing up to two missions side by side. UpdateWith always fills the first view; the
 * second view is shown and filled only when a second mission is passed, and is hidden when it is
 * null.
 */
using Evvoto.Framework;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class AvailableMissionCell : TableViewCell
	{
        [SerializeField]
        private MissionView MissionView1;
        [SerializeField]
        private MissionView MissionView2;

        public void UpdateWith(IMission m1, IMission m2)
        {
            this.MissionView1.UpdateWithMission(m1);

            if(m2 != null)
            {
                this.MissionView2.gameObject.SetActive(true);
                this.MissionView2.UpdateWithMission(m2);
            }
            else
            {
                this.MissionView2.gameObject.SetActive(false);
            }
        }
    }
}
