using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evvoto.Framework;

namespace Evvoto.KittensTwo {
	/// <summary>
	/// Command: Check for code review.
	/// </summary>
	public class CheckForCodeReviewsCommand : strange.extensions.command.impl.Command {
		/// <summary>
		/// Checks for code reviews.
		/// </summary>
		/// <param name="t">T.</param>
		/// <param name="attrs">Attrs.</param>
		private void CheckForCodeReviews(Type t, object[] attrs) {
			// Each CodeReview attribute found is logged as an error, tagged with the type name, so
			// it stands out in the console.
			if (attrs != null && attrs.Length != 0) {
				foreach (var a in attrs) {
					UnityEngine.Debug.LogError ("[" + t.Name + "]   " + a);
				}
			}
		}

		/// <summary>
		/// Checks the member info.
		/// </summary>
		/// <param name="t">T.</param>
		/// <param name="m">M.</param>
		private void CheckMemberInfo(Type t, MemberInfo m) {
			// Passing true also returns attributes inherited from base members.
			var attrs = m.GetCustomAttributes(typeof(CodeReview), true);
			CheckForCodeReviews(t, attrs);
		}

		/// <summary>
		/// Checks the members.
		/// </summary>
		/// <param name="t">T.</param>
		private void CheckMembers(Type t) {
			// GetMembers() returns only public members; the second call adds non-public instance
			// members. Non-public static members are in neither list.
			var members = t.GetMembers ().ToList();
			var nonPublicMembers = t.GetMembers (BindingFlags.Instance | BindingFlags.NonPublic).ToList();
			members.AddRange (nonPublicMembers);
			foreach (var m in members) {
				CheckMemberInfo (t, m);
			}
		}

		/// <summary>
		/// Checks the properties.
		/// </summary>
		/// <param name="t">T.</param>
		private void CheckProperties(Type t) {
			// Same pairing as CheckMembers: public properties plus non-public instance properties.
			var members = t.GetProperties ().ToList ();
			var nonPublicMembers = t.GetProperties (BindingFlags.Instance | BindingFlags.NonPublic).ToList ();
			members.AddRange (nonPublicMembers);
			foreach (var m in members) {
				CheckMemberInfo (t, m);
			}
		}

		/// <summary>
		/// Checks the fields.
		/// </summary>
		/// <param name="t">T.</param>
		private void CheckFields(Type t) {
			// Same pairing as CheckMembers: public fields plus non-public instance fields.
			var members = t.GetFields ().ToList ();
			var nonPublicMembers = t.GetFields (BindingFlags.Instance | BindingFlags.NonPublic).ToList ();
			members.AddRange (nonPublicMembers);
			foreach (var m in members) {
				CheckMemberInfo (t, m);
			}
		}

		/// <summary>
		/// Execute the command.
		/// </summary>
		public override void Execute () {
		}
	}
}
