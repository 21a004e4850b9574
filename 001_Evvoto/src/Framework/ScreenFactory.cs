/*
 * Hands out screens by asking the injected instance provider for an IScreen, so the result depends
 * on how that binding is set up.
 */
namespace Evvoto.Framework
{
	public interface IScreenFactory
	{
		IScreen GetScreen();
	}

	public class ScreenFactory : IScreenFactory
	{
		public ScreenFactory()
		{
		}

		[Inject]
		public strange.framework.api.IInstanceProvider InstanceProvider { get; set; }

		public IScreen GetScreen()
		{
			return InstanceProvider.GetInstance<IScreen>();
		}
	}
}
