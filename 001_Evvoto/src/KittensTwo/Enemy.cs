/*
 * Holds an enemy kitten's definition with its level, evolution and promotion, and orders enemies
 * strongest first. It also supplies the icon and a frame sprite chosen by evolution level.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class Enemy : System.IComparable<IKittenInfo>, IKittenInfo
  {
    public Enemy(KittenDef def, uint level, uint evolution, uint promotion)
    {
      BFDebug.AssertNotNull(def);

      this.Definition = def;
      this.Level = level;
      this.EvolutionLevel = evolution;
      this.PromotionLevel = promotion;
    }

    public KittenDef Definition { get; private set; }

    public uint Level { get; private set; }

    public uint EvolutionLevel { get; private set; }

    public uint PromotionLevel { get; private set; }

    /// <summary>
    /// Sorts in descending order: a lower Level returns 1, so this enemy goes after the other. Ties
    /// fall to EvolutionLevel, then to PromotionLevel, and the result is 0 only when all three
    /// match. Level 5 against 7 gives 1, and level 7 against 5 gives -1.
    /// </summary>
    public int CompareTo(IKittenInfo other)
    {
      if (this.Level < other.Level)
      {
        return 1;
      }
      if (this.Level.Equals(other.Level))
      {
        if (this.EvolutionLevel < other.EvolutionLevel)
        {
          return 1;
        }
        if (this.EvolutionLevel.Equals(other.EvolutionLevel))
        {
          if (this.PromotionLevel < other.PromotionLevel)
          {
            return 1;
          }
          if (this.PromotionLevel.Equals(other.PromotionLevel))
          {
            return 0;
          }
        }
      }
      return -1;
    }

    public string IconName
    {
      get
      {
        return this.Definition.IconName;
      }
    }

    public string EvolutionLevelFrameName
    {
      get
      {
        // Evolution levels 1 to 6 each map to a colored frame; any other value, including 0, falls
        // back to green.
        switch (this.EvolutionLevel)
        {
          case 1:
            return "bk_panel_square_green";
          case 2:
            return "bk_panel_square_blue";
          case 3:
            return "bk_panel_square_purple";
          case 4:
            return "bk_panel_square_red";
          case 5:
            return "bk_panel_square_yellow";
          case 6:
            return "bk_panel_square_teal";
          default:
            break;
        }
        return "bk_panel_square_green";
      }
    }
  }
}
