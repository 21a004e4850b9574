/*
 * Renders a kitten's statistics as one localized multi-line text block. UpdateWithKitten replaces
 * the whole label text on each call, and Initialize does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Evvoto.Framework;
using Tacticsoft;

namespace Evvoto.KittensTwo
{
	public class SquadStatsView : InjectedView
	{
		[SerializeField]
		private Text StatsLabel; 
		
		public void Initialize()
		{ 
		}
		
		public void UpdateWithKitten(IKitten k)
		{
			// Placeholders come in 15 label/value pairs, {0} to {29}, grouped by blank lines: four
			// attributes, health and energy, four attack and defense values, two critical-hit
			// values, then life steal and both regenerations. The last five values get a literal
			// percent sign with no scaling, so a stored 12 shows as 12%. Adding a stat needs both
			// a new pair in the format and two more arguments in the same order.
			StatsLabel.text = string.Format("{0}: {1}\n{2}: {3}\n{4}: {5}\n{6}: {7}" + 
			                                "\n\n{8}: {9}\n{10}: {11}" +
			                                "\n\n{12}: {13}\n{14}: {15}\n{16}: {17}\n{18}: {19}" +
			                                "\n\n{20}: {21}%\n{22}: {23}%" +
			                                "\n\n{24}: {25}%\n{26}: {27}%\n{28}: {29}%",
			                                Language.Get("Strength"), k.Strength,
			                                Language.Get("Intellect"), k.Intellect,
			                                Language.Get("Agility"), k.Agility,
			                                Language.Get("Fortitude"), k.Fortitude,
			                                Language.Get("Health"), k.TotalHitPoints,
			                                Language.Get("Energy"), k.MaxEnergy,
			                                Language.Get("MagicAttack"), k.MagicalAttack,
			                                Language.Get("PhysicalAttack"), k.PhysicalAttack,
			                                Language.Get("MagicDefense"), k.MagicalDefense,
			                                Language.Get("PhysicalDefense"), k.PhysicalDefense,
			                                Language.Get("CriticalHitChance"), k.CriticalChance,
			                                Language.Get("CriticalHitDamage"), k.CriticalDamage,
			                                Language.Get("LifeSteal"), k.LifeStealing,
			                                Language.Get("EnergyRegeneration"), k.EnergyRegeneration,
			                                Language.Get("HealthRegeneration"), k.HPRegeneration);
		}
	}
}
