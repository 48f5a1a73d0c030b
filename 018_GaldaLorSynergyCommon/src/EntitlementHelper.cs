using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Properties;
using GaldaLor.Synergy.Common.View;

namespace GaldaLor.Synergy.Common
{
	/// <summary>
	/// This helper class manages the user's synergy entitlements.
	/// It also leverages the PoisonPill as a dedicated Synergy Entitlement.
	///
	/// Dependency: User object must be loaded into UserInformation Singleton prior to using this class.
	/// </summary>
	public class EntitlementHelper
	{
		private bool poisonPill = false;
		private User currentUser;

		/// <summary>
		/// Initialize the EntitlementHelper object.
		/// Requires the User Object {Singleton} to be loaded before this call.
		/// </summary>
		/// <param name="currentUser"></param>
		public EntitlementHelper(User currentUser)
		{
			this.currentUser = currentUser;
			// Entitlements must be filled before the poison pill scan, since the scan reads the
			// dictionary this call rebuilds.
			this.PopulateEntitlements();
			this.SetPoisonPillIfPresent();
		}

		public bool PoisonPill
		{
			get { return this.poisonPill; }
		}

		/// <summary>
		/// Will populate the Entitlements for the CurrentUser {Singleton}.
		/// 
		/// Will add a set of default Entitlements based on the User's type and then read 
		/// the Contact->Entitlement for the User Object and populate accordingly.
		/// 
		/// </summary>
		public void PopulateEntitlements()
		{
			// With no user, the entitlement set stays as it was and nothing is added.
			if (this.currentUser == null) { return; }

			// wipe out current set
			this.currentUser.Entitlements.Clear();

			// add based on user type
			AddDefaultEntitlementsBasedOnUserType(ref currentUser);

			// add from the contact
			string[] entitlements = string.IsNullOrEmpty(this.currentUser.ContactEntitlement) ? new string[0] : this.currentUser.ContactEntitlement.Split(',');
			// Contact entries are added after the type defaults, so a dated contact entry for an
			// existing name replaces the undated default with its earlier date.
			foreach (string s in entitlements)
			{
				// Entries are not trimmed, so "a, b" stores the second name with a leading space
				// and it will not match "b".
				this.AddEntitlementToUser(ref this.currentUser, s);
			}
		}

		/// <summary>
		/// Returns a String Representation of the Entitlements
		/// For current user.
		/// </summary>
		/// <returns></returns>
		public string GetEntitlementsString()
		{
			StringBuilder sb = new StringBuilder();

			foreach (string name in this.currentUser.Entitlements.Keys)
			{
				// DateTime.MaxValue marks an entitlement with no expiry; only earlier dates are
				// shown in brackets.
				var expiration = this.currentUser.Entitlements[name];

				if (sb.Length > 0)
				{
					sb.Append(";  ");
				}
				sb.Append(name);

				// add the expiration if they have one
				if (expiration.CompareTo(DateTime.MaxValue) < 0)
				{
					sb.AppendFormat(" ({0})", expiration.ToShortDateString());
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Utilizes the current user object held by this helper.
		/// If the Entitlement has an expiration date this will return a boolen value indicating true or false based
		/// on if any of the expirations are found to be less than the max DateTime Value.
		/// </summary>
		/// <returns></returns>
		public bool CheckForExpiringEntitlements()
		{
			bool hasExpiring = false;

			foreach (string name in this.currentUser.Entitlements.Keys)
			{
				// Returns true if at least one entitlement carries a real date, whether that date
				// is past or future.
				var expiration = this.GetEntitlementExpiration(name);

				// flag it if it has an expiration
				if (expiration.CompareTo(DateTime.MaxValue) < 0)
				{
					hasExpiring = true;
				}
			}

			return hasExpiring;
		}

		/// <summary>
		/// Gets the EntitlementState for a particular entitlement.
		/// </summary>
		/// <param name="entitlement"></param>
		/// <returns>EntitlementState</returns>
		public EntitlementState GetEntitlementState(string entitlement)
		{
			EntitlementState state = EntitlementState.Missing;

			// Will update the poison pill state by scanning current entitlements.
			this.SetPoisonPillIfPresent();

			// see if we have it, if not default to missing
			if (this.currentUser.Entitlements.ContainsKey(entitlement))
			{
				// get the expiration state
				DateTime expired = this.GetEntitlementExpiration(entitlement);
				// Expiry is checked before the pill, so an expired entitlement reports Expired
				// even when the pill is present.
				if (DateTime.Compare(expired, DateTime.Now) < 0)
				{
					// expired state
					this.Trace("Expired");
					state = EntitlementState.Expired;
				}
				else if (this.poisonPill)
				{
					// poison is deadly for all other entitlements
					this.Trace("P");
					state = EntitlementState.Poison;
				}
				else if (StringComparer.InvariantCultureIgnoreCase.Compare(entitlement, "synergy_base") == 0)
				{
					// base is always valid
					this.Trace("Base");
					state = EntitlementState.Valid;
				}
				else
				{
					// a non-base entitlement, needs the base entitlement
					state = this.IsEntitlemntValid("synergy_base") ? EntitlementState.Valid : EntitlementState.NoBase;
					this.Trace(string.Format("Extended {0}", state));
				}
			}

			return state;
		}

		public DateTime GetEntitlementExpiration(string entitlement)
		{
			DateTime expired = DateTime.MaxValue;

			if (this.currentUser.Entitlements.ContainsKey(entitlement))
			{
				// entitlement membership
				expired = this.currentUser.Entitlements[entitlement];
			}

			return expired;
		}

		/// <summary>
		/// Verifies if the Specified Entitlement is valid. An entitnlement is valid when it 
		/// is present on the user object and has NOT expired.
		/// </summary>
		/// <param name="entitlement">Entitlement to verify</param>
		/// <returns>Flag indicating IsValid</returns>
		public bool IsEntitlemntValid(string entitlement)
		{
			return this.GetEntitlementState(entitlement) == EntitlementState.Valid;
		}

		/// <summary>
		/// Verifies to see if the current user has the SynergyBase entitlement, this 
		/// will depend on the UserObject {Singleton} being loaded prior to invoking this
		/// method.
		/// </summary>
		/// <returns>Flag indicating if user has Base Entitlement.</returns>
		public bool ValidateSynergyEntitlements(bool showVisualWarning)
		{
			// Base Entitlement, returned true if valid and poison is not present
			if (this.IsEntitlemntValid("synergy_base") && !this.PoisonPill)
			{
				return true;
			}

			// Live and cached logins each show at most one window, chosen by pill first and then
			// by a missing base.
			if (showVisualWarning)
			{
				// Live Location Tests
				if (SynergyUserCredentials.Instance.InstanceLoginWasLive && this.PoisonPill)
				{
					// Has the Poison Pill
					this.Trace("Showing Live No Entitlements Message! (Poison Pill)");
					this.ShowEntitlementsFailure(Resource.MSG_NO_VALID_ENTITLEMENTS_LIVE_RESTRICTED, Resource.TITLE_NO_VALID_ENTITLEMENTS);
				}
				else if (SynergyUserCredentials.Instance.InstanceLoginWasLive && !this.PoisonPill && !this.IsEntitlemntValid("synergy_base"))
				{
					// Is it Missing the Base Entitlement
					this.Trace("Showing Live No Entitlements Message! (Missing Base)");
					this.ShowEntitlementsFailure(Resource.MSG_NO_VALID_ENTITLEMENTS_LIVE_BASE, Resource.TITLE_NO_VALID_ENTITLEMENTS);
				}


				// From CACHE Location Tests
				if (!SynergyUserCredentials.Instance.InstanceLoginWasLive && this.PoisonPill)
				{
					// Has the Poison Pill
					this.Trace("Showing Live No Entitlements Message! (Cache, Poison Pill)");
					this.ShowEntitlementsFailure(Resource.MSG_NO_VALID_ENTITLEMENTS_CACHED, Resource.TITLE_NO_VALID_ENTITLEMENTS);
				}
				else if (!SynergyUserCredentials.Instance.InstanceLoginWasLive && !this.PoisonPill && !this.IsEntitlemntValid("synergy_base"))
				{
					// Is it Missing the Base Entitlement
					this.Trace("Showing Live No Entitlements Message! (Cache, Missing Base)");
					this.ShowEntitlementsFailure(Resource.MSG_NO_VALID_ENTITLEMENTS_CACHED, Resource.TITLE_NO_VALID_ENTITLEMENTS);
				}
			}

			return false;
		}

		public void ShowEntitlementsFailure(string message, string title)
		{
			// When the validation site cannot be reached, a connection notice is put in front of
			// the given text.
			bool isLive = SynergyUserCredentials.Instance.IsSynergyValidationUrlReachable();
			if (!isLive)
			{
				this.Trace(String.Format("Entitlements Unreachable HttpCode {0}", SynergyUserCredentials.Instance.DetermineSynergyValidationSiteStatus()));
				string liveMessage = string.Format(Resource.MSG_NO_PROVIDER_CONNECTION, isLive);
				message = string.Format("{0}\n{1}", liveMessage, message);
			}

			this.ShowMessage(message, title);
		}

		private void ShowMessage(string message, string title)
		{
			// This seems a bit odd but we need to show the message on the
			// UI thread so we need to have a separate atrtedment state and 
			// we need to make sure the thread exits when the message box closes.
			Thread t = new Thread(() =>
			{
				//to show a message box here:
				HtmlMessageBoxView box = new HtmlMessageBoxView(message, title);
				box.Show();
				// Shutting down the dispatcher on close ends Dispatcher.Run, which lets the thread
				// finish and Join return.
				box.Closed += (sender, e) => box.Dispatcher.InvokeShutdown();
				Dispatcher.Run();
			});
			t.SetApartmentState(ApartmentState.STA);
			t.IsBackground = true;
			t.Start();
			// Join blocks the caller until the user closes the box.
			t.Join();
		}

		/// <summary>
		/// Sets the PoisonPill if Poison Pill Entitlement is Found in the user entitlement,
		/// the user object needs to be present in the UserInformation Singleton prior to using this method.
		/// </summary>
		private void SetPoisonPillIfPresent()
		{
			if (this.currentUser == null) { return; }

			// set poison pill state
			this.poisonPill = this.currentUser.Entitlements.Where(
					e => StringComparer.InvariantCultureIgnoreCase.Compare(e.Key, "synergy_none") == 0).Count() > 0;
		}

		/// <summary>
		/// Will add Entitlements to the user based the user type. 
		/// </summary>
		/// <param name="userObject"></param>
		private void AddDefaultEntitlementsBasedOnUserType(ref User userObject)
		{
			if (userObject != null)
			{
				// User types not listed here get no default entitlements.
				switch (userObject.Type)
				{
					case User.UserType.Employee:
						this.AddEntitlementToUser(ref userObject, "synergy_base");
						this.AddEntitlementToUser(ref userObject, "synergy_sdsadv");
						break;
					case User.UserType.Contractor:
					case User.UserType.Partner:
						this.AddEntitlementToUser(ref userObject, "synergy_base");
						break;
				}
			}
		}

		/// <summary>
		/// Adds the specified entitlement to the user object.
		/// </summary>
		/// <param name="userObject">the user to update</param>
		/// <param name="entitlementValue">current contact entitlement value</param>
		private void AddEntitlementToUser(ref User userObject, string entitlementValue)
		{
			string entitlement = entitlementValue;
			DateTime expirationDate = DateTime.MaxValue;

			// with today's implementation, there will be no
			// colons unless there is an expiration date
			// but we'll need to revisit in the future if 
			// we others attributes in the entitlement keyvalue pair

			// check for an expiration and pull that out
			int index = entitlementValue.IndexOf(':');
			// The text after the colon is read as yyyyMMdd; for example "x:20240315" gives an
			// expiry of 15 March 2024 at 23:59:59 local time.
			if (index >= 0)
			{
				entitlement = entitlementValue.Substring(0, index);
				try
				{
					dynamic year = entitlementValue.Substring(index + 1, 4), month = entitlementValue.Substring(index + 5, 2), day = entitlementValue.Substring(index + 7, 2);
					int y = 0, m = 0, d = 0;
					// If any part fails to parse as a number, the expiry stays MaxValue and the
					// entitlement never expires.
					if (int.TryParse(year, out y) && int.TryParse(month, out m) && int.TryParse(day, out d))
					{
						// FIXED TO END OF DAY ON EXPIRATION DATE
						expirationDate = new DateTime(y, m, d, 23, 59, 59, DateTimeKind.Local);
					}
				}
				catch
				{
					// A date that is too short or out of range becomes MinValue, so the
					// entitlement is treated as already expired.
					expirationDate = DateTime.MinValue;
				}
			}

			// now just add the entitlement to handle any COMMON LOGIC
			this.AddEntitlementToUser(ref userObject, entitlement, expirationDate);
		}

		private void AddEntitlementToUser(ref User userObject, string entitlement, DateTime expirationDate)
		{
			// handle duplicates and keep which ever has the earliest expiration
			if (userObject.Entitlements.ContainsKey(entitlement))
			{
				DateTime currentExpirationDate = userObject.Entitlements[entitlement];
				if (DateTime.Compare(expirationDate, currentExpirationDate) < 0)
				{
					userObject.Entitlements[entitlement] = expirationDate;
				}
			}
			else
			{
				// initial value
				userObject.Entitlements.Add(entitlement, expirationDate);
			}
		}

		private void Trace(string data)
		{
			Tracing.Instance.Trace(data, typeof(EntitlementHelper).ToString(), Tracing.TraceLevel.ALL);

		}
	}
}
