/*
 * Groups the player's saved progress. Every subsystem property is injected and marked as a
 * serialized association, while GameVersion is the one property saved as a basic value. The class
 * has no behavior of its own and only carries these references.
 */
using Evvoto.Framework;
using Evvoto.Framework.Store;

using strange.framework.api;

namespace Evvoto.KittensTwo
{
  public class GameProgress : IGameProgress, IKTGameProgress
  {
    public GameProgress()
    {
    }

    [SerializedBasicType]
    public string GameVersion { get; set; }

    [Inject]
    [SerializedAssociation]
    public IMerchant Merchant { get; set; }

    [Inject]
    [SerializedAssociation]
    public IHero Hero { get; set; }

    [Inject]
    [SerializedAssociation]
    public IBank Bank { get; set; }

    [Inject]
    [SerializedAssociation]
    public IWorld World { get; set; }

    [Inject]
    [SerializedAssociation]
    public IUserSettings Settings { get; set; }

    [Inject]
    [SerializedAssociation]
    public IInventory Inventory { get; set; }

    [Inject]
    [SerializedAssociation]
    public IStoreHistory StoreHistory { get; set; }

    [Inject]
    [SerializedAssociation]
    public IMissions Missions { get; set; }

    [Inject]
    [SerializedAssociation]
    public ITutorials Tutorials { get; set; }
  }
}
