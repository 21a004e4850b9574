/*
 * Initialize marks the step mandatory and shows the localized "Tutorial_4_5_Text".
 */
using Evvoto.Framework;
using Evvoto;

namespace Evvoto.KittensTwo
{
	public class Tutorial_4_5_View : Tutorial_View
	{
		public void Initialize()
		{
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_4_5_Text"));
		}
	}
}
