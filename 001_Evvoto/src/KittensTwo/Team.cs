/*
 * Keeps a team's kittens in a back row and a front row and answers membership and removal queries
 * across both; AllKittens returns a fresh list with the back row first.
 */
using System.Collections.Generic;
using Evvoto.Framework;
namespace Evvoto.KittensTwo
{
	public class Team : ITeam
	{
		#region Stored Properties

		[SerializedAssociationList]
		public List<IKitten> BackKittens{ get; private set; }

		[SerializedAssociationList]
		public List<IKitten> FrontKittens{ get; private set; }

		#endregion
		
		#region Public API

		public Team() : base()
		{
			BackKittens = new List<IKitten>();
			FrontKittens = new List<IKitten>();

		}
		public void AddKitten (IKitten k)
		{
			// Without an explicit side, the first two kittens go to the back row and every later
			// one goes to the front.
			if ( BackKittens.Count <= 1)
				BackKittens.Add(k);
			else
				FrontKittens.Add(k);
		}
		
		public void AddKitten (IKitten k, bool front)
		{
			if (front)
				FrontKittens.Add(k);
			else
				BackKittens.Add(k);
		}
		
		public bool IsKittenInFront (IKitten k)
		{
			return FrontKittens.Contains(k);
		}
		
		public void RemoveKitten(IKitten k){
			BackKittens.Remove(k);
			FrontKittens.Remove (k);
		}

		/// <summary>
		/// Removes the first match from the back row and stops; only if none is there does it try
		/// the front, where a missing match makes Remove(null) change nothing.
		/// </summary>
		public void RemoveKittenWithInfo(IKittenInfo info ){
			IKitten kitten = BackKittens.Find( k=>k.HasInfo( info ) );
			if( kitten != null ){
				BackKittens.Remove( kitten );
				return;
			} 
			kitten = FrontKittens.Find( k=>k.HasInfo( info ) );
			FrontKittens.Remove( kitten );
			
		}

		public bool IsFull{
			get{
				return ( ( BackKittens.Count + FrontKittens.Count ) == Constants.Kitten.MaxKittensOnTeam );
			}
		}
		
		public bool HasKittenWithInfo( IKittenInfo info ){
			return BackKittens.Find( k=>k.HasInfo(info) ) != null || FrontKittens.Find( k=>k.HasInfo(info) ) != null;
		}
		
		public List<IKitten> AllKittens{
			get{
				List<IKitten> ret = new List<IKitten>(BackKittens);
				ret.AddRange( FrontKittens );
				return ret;
			}
		}

		#endregion
	}
}
