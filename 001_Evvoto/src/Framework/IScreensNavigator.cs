namespace Evvoto.Framework
{
    /// <summary>
    /// The screens navigator is the game's IMenuController (OpenScreen, CloseTopScreen, CloseAll,
    /// OpenAllInOrder, TopScreen), which ScreensNavigator implements.
    /// </summary>
    public interface IScreensNavigator : Evvoto.KittensTwo.IMenuController
    {
    }
}
