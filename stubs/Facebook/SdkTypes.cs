// Stand-in for the Facebook SDK for Unity's types that the game's project_source.cs names in its
// declarations (Facebook.Unity.AccessToken, ResultContainer, IFacebookCallbackHandler,
// IFacebookResultHandler). Nothing calls them: they are empty.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }

    public class ResultContainer
    {
    }

    public interface IFacebookCallbackHandler
    {
    }

    public interface IFacebookResultHandler
    {
    }
}
