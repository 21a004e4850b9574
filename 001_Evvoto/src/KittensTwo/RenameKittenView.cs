/*
 * Rename screen view; Initialize has an empty body, so ScreenView supplies all of the behavior.
 */
using Evvoto.Framework;
namespace Evvoto.KittensTwo
{

	public class RenameKittenView : ScreenView
	{
		
		public RenameKittenView() {}
	
		public void Initialize()
		{
		
			
		}

	}
}
