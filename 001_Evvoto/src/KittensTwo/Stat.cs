/*
 * Pairs a stat type with an unsigned value; AddValue applies a signed change and floors the result
 * at zero, so Value 5 plus -8 becomes 0.
 */
namespace Evvoto.KittensTwo
{
	public class Stat:IStat
	{
		#region Public API

		public Stat(StatType t, uint val)
		{
			StatType = t;
			Value = val;
		}

		public StatType StatType{ get; set; }

		public uint  Value{ get; set; }

		private void SetValue( int value ){
			uint unsignedValue = (uint)((value < 0) ? 0 : value);
			Value = unsignedValue;
		}

		public void AddValue( int ammount )
		{
			int newValue = (int)Value + ammount;
			SetValue( newValue );
		}

		public static implicit operator uint(Stat f) 
		{
			return f.Value;
		}

		#endregion
	}

}
