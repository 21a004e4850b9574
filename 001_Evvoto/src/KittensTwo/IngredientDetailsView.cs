/*
 * Lists every location whose reward can drop a given ingredient, one table row per location, each
 * row a go-to-region cell. UpdateWithIngredient must set the ingredient before Initialize runs.
 * Initialize reads the ingredient's name, builds the location list and only then makes this view
 * the table's data source.
 */
using System;
using Evvoto.Framework;
using System.Collections.Generic;
using Evvoto.KittensTwo;
using UnityEngine;
using UnityEngine.UI;

namespace Evvoto.KittensTwo
{
	public class IngredientDetailsView : ScreenView, global::Tacticsoft.ITableViewDataSource
	{    		
		[Inject]
		public IDefinitionsContainer DefinitionsContainer {get;set;}

		[Inject]
		public IViewFactory ViewFactory {get;set;}	
    	
    	[SerializeField] public Text NameLabel;
    	
    	[SerializeField] private global::Tacticsoft.TableView RegionsTableView;
    	
    	IngredientDef Ingredient{ get; set; }
    	
    	List<LocationDef> LocationsWithIngredient{ get; set; }
    	
    	public void Initialize ()
		{
			NameLabel.text = Ingredient.Name;
			LocationsWithIngredient = this.LocationsDroppingIngredient();
			RegionsTableView.dataSource = this;
        }
         
		/// <summary>
		/// Makes two passes over all definitions. The first keeps rewards whose Drops contain the
		/// ingredient code. The second keeps locations whose RewardDef is one of those rewards and
		/// sorts them by the location type's default ordering. If nothing matches, the list is
		/// empty.
		/// </summary>
		List<LocationDef> LocationsDroppingIngredient ()
		{
    		List<RewardDef> rewardsWithIngredient = DefinitionsContainer.AllDefinitions<RewardDef>();
			rewardsWithIngredient = rewardsWithIngredient.FindAll(r => r.Drops.Contains((uint)Ingredient.Code));

			List<LocationDef> locationsWithIngredient = DefinitionsContainer.AllDefinitions<LocationDef>();
    		locationsWithIngredient = locationsWithIngredient.FindAll(l => rewardsWithIngredient.Contains(l.RewardDef));

    		locationsWithIngredient.Sort();

			return locationsWithIngredient;
		}


		public void UpdateWithIngredient (IngredientDef ingredient)
		{
			this.Ingredient = ingredient;
		}
            
		public int GetNumberOfRowsForTableView (Tacticsoft.TableView tableView)
		{
			// The list is null before Initialize, which gives zero rows.
			if(this.LocationsWithIngredient != null)
				return this.LocationsWithIngredient.Count;
			return 0;
		}

		public float GetHeightForRowInTableView (Tacticsoft.TableView tableView, int row)
		{
			return 44;
		}

		public Tacticsoft.TableViewCell GetCellForRowInTableView (Tacticsoft.TableView tableView, int row)
		{        
			// Reuses a pooled cell when the table has one, and otherwise creates a new one.
			GoToRegionCell goToRegionCell = tableView.GetReusableCell<GoToRegionCell>() as GoToRegionCell;
			if( goToRegionCell == null)
				goToRegionCell = ViewFactory.CreateView<GoToRegionCell>();
            goToRegionCell.UpdateWithLocation(LocationsWithIngredient[row]);
			return goToRegionCell;
		}
	}
}
