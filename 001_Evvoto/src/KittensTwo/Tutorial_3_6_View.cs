/*
 * Initialize, called from the mediator's OnRegister, only marks this step as mandatory.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Tutorial_3_6_View : Tutorial_View
	{
		public void Initialize()
		{
			this.IsMandatory = true;
		}

	}
}
