/*
 * An ingredient entity typed by its IngredientDef, adding nothing to GameEntity.
 */
using Evvoto.Framework;

namespace Evvoto.KittensTwo
{
	public class Ingredient : GameEntity<IngredientDef>
	{
		public Ingredient()
		{
		}
	}
}
