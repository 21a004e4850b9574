/*
 * Rolls a daily reward's treats and items on first access and caches them. Treats come from
 * shuffled non-NPC kitten definitions. Items come from shuffled armor and ingredient definitions
 * close to the hero's level. TreatsAndItems joins the two. NumberOfTreats, NumberOfItems and the
 * injected services must be set before any list is read, because each list is built once and never
 * rebuilt.
 */
using System;
using System.Collections.Generic;

using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
  public class DailyReward : IDailyReward
  {
    public DailyReward()
    {
    }

    [Inject]
    public strange.framework.api.IInstanceProvider InstanceProvider { get; set; }

    [Inject]
    public IDefinitionsContainer DefinitionsContainer { get; set; }

    [Inject]
    public ILootFactory LootFactory { get; set; }

    [Inject]
    public IHero Hero { get; set; }

    public List<ILoot> _TreatsAndItems;

    /// <summary>
    /// Treats come before items in this list. It is built once, so later changes to Treats or Items
    /// do not show up here.
    /// </summary>
    public List<ILoot> TreatsAndItems
    {
      get
      {
        if (this._TreatsAndItems == null)
        {
          this._TreatsAndItems = new List<ILoot>();
          foreach (var treat in this.Treats)
          {
            this._TreatsAndItems.Add(treat);
          }
          foreach (var item in this.Items)
          {
            this._TreatsAndItems.Add(item);
          }
        }
        return this._TreatsAndItems;
      }
    }

    public uint NumberOfTreats { get; set; }

    public uint NumberOfItems { get; set; }

    public uint Catnip { get; set; }

    public uint Coins { get; set; }

    List<ITreat> _Treats { get; set; }

    public List<ITreat> Treats
    {
      get
      {
        if (this._Treats == null)
        {
          this._Treats = new List<ITreat>();
          // GetRange throws if there are fewer non-NPC definitions than NumberOfTreats, unlike
          // Items, which caps its count.
          var validTreats = this.DefinitionsContainer.AllDefinitions<KittenDef>().FindAll(k => k.Isnpc == false).Randomize().GetRange(0, (int)this.NumberOfTreats);
          this._Treats = validTreats.ConvertAll(this.KittenDefToTreat);
        }
        return this._Treats;
      }
      private set
      {
        this._Treats = value;
      }
    }

    /// <summary>
    /// Each conversion asks the instance provider for a fresh treat and copies only the definition
    /// code into it.
    /// </summary>
    Converter<KittenDef, ITreat> KittenDefToTreat
    {
      get
      {
        return new Converter<KittenDef, ITreat>(
            def =>
            {
              var treat = this.InstanceProvider.GetInstance<ITreat>();
              treat.Code = def.Code;
              return treat;
            });
      }
    }

    List<ILoot> _Items { get; set; }

    public List<ILoot> Items
    {
      get
      {
        if (this._Items == null)
        {
          this.RandomizeItems();
        }
        return this._Items;
      }
      private set
      {
        this._Items = value;
      }
    }

    void RandomizeItems()
    {
      var allLootCodes = new List<uint>();
      // Loot may require up to ten levels above the hero; at hero level 5, a required level of 15
      // still qualifies.
      var armorCodes = this.DefinitionsContainer.AllDefinitions<ArmorDef>().FindAll(armor => armor.RequiredLevel <= this.Hero.Level + 10).ConvertAll(k => (uint)k.Code);
      var ingredients = this.DefinitionsContainer.AllDefinitions<IngredientDef>().FindAll(ingredient => ingredient.RequiredLevel <= this.Hero.Level + 10).ConvertAll(k => (uint)k.Code);
      allLootCodes.AddRange(armorCodes);
      allLootCodes.AddRange(ingredients);

      allLootCodes = allLootCodes.Randomize();
      // Math.Min keeps GetRange in bounds when fewer codes qualify than NumberOfItems.
      allLootCodes = allLootCodes.GetRange(0, Math.Min(allLootCodes.Count, (int)this.NumberOfItems));

      this._Items = this.LootFactory.CalculateLootsWithCodes(allLootCodes, false);
    }
  }
}
