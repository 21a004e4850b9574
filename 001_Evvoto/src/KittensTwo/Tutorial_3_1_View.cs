using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	/// <summary>
	/// Step 3.1 is mandatory and shows its own text on the first visit to the region map.
	/// </summary>
	public class Tutorial_3_1_View : Tutorial_View
	{
		public void Initialize()
		{
			this.IsMandatory = true;
			this.ShowText (Language.Get ("Tutorial_3_1_Text"));
		}
	}
}
