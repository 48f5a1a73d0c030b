/*
 * Holds property validators for storage models: platform-to-card and shelf-to-drive compatibility,
 * iGroup protocol and member consistency, IQN format, per-stack drive limits, SAS initiator ports,
 * stack channel port types, drive-to-aggregate controller assignment, and drive model and pool
 * checks. Each class names the model property it watches through PropertyName and receives that
 * property's value in ValidateProperty, or, for the compatibility classes, supplies the sub-parts
 * and lookup data that the ValidatesCompatibility base compares. Results go out through Add or
 * AddMessage at Debug, Information, Warning, Error or Fatal level. GetValueAndAddTargets reads a
 * value while also recording the object it came from as a target of the validation.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using GaldaLor.Synergy.Core.ModelSupport;
	using static GaldaLor.Synergy.Data.DM;
	using GaldaLor.Synergy.Model.Things;

	/// <summary>
	/// Base class to validate whether a platform is compatible with subparts of a storage system.
	/// </summary>
	/// <typeparam name="TSubPart">the type of the subpart to be validated</typeparam>
	/// <typeparam name="TSubPartCompatibilityInfo">he type of the returned values from the property being validate on the subpart</typeparam>
	public abstract class StorageSystemIsCompatibleWith<TSubPart, TSubPartCompatibilityInfo> :
		ValidatesCompatibility<StorageSystem, BoundPlatformOSRow, TSubPart, TSubPartCompatibilityInfo>
		where TSubPart : class
	{
		/// <summary>
		/// The watched value is a BoundPlatformOSRow; when it is null, the inherited
		/// ShouldSkipValidation skips the check and the base reports a warning instead.
		/// </summary>
		public override string PropertyName { get { return "BoundPlatformIfKnown"; } }
	}

	/// <summary>
	/// Base to validate whether a storage platform is compatible with the platform embedded in storage system's cards.
	/// </summary>
	public class StorageSystemIsCompatibleWithCards :
		StorageSystemIsCompatibleWith<Card, string>
	{
		/// <summary>
		/// If a controller exists, its cards are checked. A card is dropped only when it is in slot
		/// 0 and its Description is exactly "Motherboard" (case-sensitive): slot 0 "Motherboard" is
		/// excluded, but slot 0 "NIC" and slot 3 "Motherboard" are both kept.
		/// </summary>
		protected override IEnumerable<Card> GetSubPartsAndAddTargets(StorageSystem system)
		{
			// Only the cards within the first controller are checked, excluding the motherboard
			Controller controller = system.Controllers.FirstOrDefault();
			return this.GetValueAndAddTargets(controller, c => c.Cards).Where(c => c.Slot != 0 || !"Motherboard".Equals(c.Description));
		}

		/// <summary>
		/// Returns a part-number mask string for the card. The inherited
		/// CompatibilityInformationMatches compares it with each part number from
		/// GetCompatiblePartInformation.
		/// </summary>
		protected override string GetSubPropertyAndAddTargets(Card card)
		{
			// Registers the controller's card collection as a target before the mask is computed,
			// so the target is recorded even though only the mask is returned.
			AddTargetToCardsCollectionForLaterIndirectValidation(card);

			return ExtendsToProvideCompatibility.RespectiveDMCardPartNumberMask(card);
		}

		/// <summary>
		/// Set up the card's controller's cards collection to be a target for this validation.
		/// This causes revalidation of this validation whenever this card is added or removed from the controller's card collection.
		/// </summary>
		/// <param name="card">The card to add to the collection of targets.</param>
		private void AddTargetToCardsCollectionForLaterIndirectValidation(Card card)
		{
			this.GetValueAndAddTargets(card, c => c.Controller.Cards);
		}

        protected override IEnumerable<string> GetCompatiblePartInformation(BoundPlatformOSRow platformInfo)
        {
            // Distinct collapses part numbers repeated across several bound card rows. If the
            // platform has no bound cards, the sequence is empty, so IsCompatible is false and an
            // error is reported.
            return platformInfo.GetBoundPlatformOSCardRows().Select(b => b.CardRow.PartNumber).Distinct();
        }

		/// <summary>
		/// Overrides the lower-cased type name so messages read "card X is compatible with Y".
		/// </summary>
		protected override string GetSubPartDescription()
		{
			return "card";
		}
	}

	public class IGroupMatchWithItsMembers : ValidatesSpecificProperty<IGroup, string>
	{
		public override string PropertyName { get { return "Protocol"; } }

		protected override void ValidateProperty(string protocol)
		{
            // Upper-casing makes the prefix test case-insensitive, so "iqn.x" and "IQN.x" both
            // count as IQN members.
            int iqnCount = CurrentPart.Members.Where(member => member.ToUpper().StartsWith("IQN")).Count();
            // The literals "fcp" and "iscsi" are compared case-sensitively. Example with 3
            // members, 2 of them IQN: "fcp" fails because iqnCount > 0, and "iscsi" fails because
            // 2 != 3. Any other protocol value never errors, and "iscsi" with no members passes (0
            // == 0).
            if ((protocol == "fcp" && iqnCount > 0) 
                || (protocol == "iscsi" && iqnCount != CurrentPart.Members.Count))
            {
                this.Add.Error("iGroup does not match with its members");
            }
		}

		public override string ToString() { return "iGroup matches with its members"; }
	}

    public class IGroupMembersMatch : ValidatesSpecificProperty<IGroup, IEnumerable<string>>
	{
		public override string PropertyName { get { return "Members"; } }

        protected override void ValidateProperty(IEnumerable<string> members)
		{
            int iqnCount = members.Where(member => member.ToUpper().StartsWith("IQN")).Count();
            // Errors only for a true mix, meaning some but not all members are IQN. With 3
            // members: 2 IQN is an error, while 0 or 3 IQN passes. An empty list passes.
            if ((iqnCount != members.Count()) && iqnCount > 0)
            {
                this.Add.Error("iGroup has mixed members");
            }
		}

		public override string ToString() { return "iGroup members match"; }
	}

	/// <summary>
	/// Check whether a IQN is valid - this works for an iSCSI initiator port
	/// </summary>
	public class IQNIsValid : ValidatesSpecificProperty<Initiator, string>
	{
		public override string PropertyName { get { return "Address"; } }

		protected override void ValidateProperty(string address)
		{
			// Only initiators whose protocol is exactly "iscsi" are checked; any other protocol
			// produces no message at all.
			if (this.CurrentPart.Protocol == "iscsi")
			{
				// A missing address is reported as a warning, not an error.
				if (string.IsNullOrEmpty(address))
				{
					this.Add.Warning("IQN not specified");
				}
				else
				{
					// After trimming, and ignoring case, the address must begin with "iqn.", four
					// digits, a hyphen, two digits, a dot, one or more non-colon characters and
					// then a colon. Nothing after the colon is checked. For example,
					// "iqn.1234-56.abc:x" passes, while "iqn.1234-56.abc" fails because it has no
					// colon.
					var match = System.Text.RegularExpressions.Regex.Match(address.Trim(), "^iqn\\.(\\d{4}-\\d{2})\\.([^:]+):", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					if (!match.Success)
					{
						this.Add.Error("IQN not valid");
					}
				}
			}
		}

		public override string ToString() { return "IQN is valid"; }
	}

	/// <summary>
	/// Validates whether a shelf is compatable with its drives
	/// </summary>
	public class ShelfIsCompatibleWithDrives :
		ValidatesCompatibility<Shelf, ShelfRow, PhysicalDrive, DriveRow>
	{
		public override string PropertyName { get { return "ShelfModelIfKnown"; } }

		protected override IEnumerable<DriveRow> GetCompatiblePartInformation(ShelfRow shelfInfo)
		{
			// The drive rows bound to the shelf model, de-duplicated. The inherited
			// CompatibilityInformationMatches compares them by reference, so a drive matches only
			// when its row is the same instance.
			return shelfInfo.GetBoundShelfDriveRows().Select(b => b.DriveRow).Distinct();
		}

		protected override IEnumerable<PhysicalDrive> GetSubPartsAndAddTargets(Shelf shelf)
		{
			return this.GetValueAndAddTargets(shelf, s => s.Drives);
		}

		protected override DriveRow GetSubPropertyAndAddTargets(PhysicalDrive drive)
		{
			return this.GetValueAndAddTargets(drive, d => d.PhysicalModelIfKnown);
		}

		protected override string GetSubPartDescription()
		{
			return "drive";
		}
	}

	/// <summary>
	/// Contains business rule validation for drive limits
	/// </summary>
	public class StackedShelvesDriveCountDoesNotExceedLimit : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
	{
		public override string PropertyName { get { return "Shelves"; } }

		protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
		{
			// Returning early also keeps FirstOrDefault below from yielding null when there are no
			// shelves.
			if (shelves.Count == 0)
			{
				this.Add.Debug("stack has no shelves; can't cross-check shelf/drive limit");
				return;
			}

			var stack = shelves.FirstOrDefault().Stack;

			// 84 is specific to internal storage
			int maximumDrives = (stack.Type == GaldaLor.Synergy.Data.ShelfConnectionType.FC) ? 84 : 240;

			// Test to make sure all shelves in this stack don't exceed the controller's maximum bay/drive limit
			int driveCount = CountDrivesInShelf(shelves);

			if (driveCount > maximumDrives)
			{
				string text = string.Format("shelves total {0} drive slots exceeds limit {1} for stack.", driveCount, maximumDrives);
				this.Add.Error(text);
			}

			// Test to make sure all shelves in this stack don't exceed the SSDs limit
			driveCount = stack.Shelves.SelectMany(s => s.Drives).Where(d => d.DriveClass == GaldaLor.Synergy.CommonMath.DriveType.SSD).Count();

			if (driveCount > 96)
			{
				string text = string.Format("shelves total {0} SSD drive slots exceeds limit {1} for stack.", driveCount, 96);
				this.Add.Error(text);
			}
		}

		/// <summary>
		/// Sums Drives.Count over every shelf passed in, so the result is a stack-wide total.
		/// </summary>
		private static int CountDrivesInShelf(INotifiableCollection<Shelf> shelves)
		{
			int driveCount = 0;

			foreach (var shelf in shelves)
			{
				driveCount += shelf.Drives.Count;
			}

			return driveCount;
		}
	}

	/// <summary>
	/// Contains business rule validation for SAS port
	/// </summary>
	public class SASPortMustBeInitiator : ValidatesSpecificProperty<IPort, GaldaLor.Synergy.CommonMath.PortType>
	{
		public override string PropertyName { get { return "Type"; } }

		protected override void ValidateProperty(GaldaLor.Synergy.CommonMath.PortType type)
		{
			// Only ports whose owner is a Controller get the SAS check; any other owner is logged
			// at debug level.
			var owner = this.GetValueAndAddTargets<IHaveCards>(p => p.Controller);
			if (owner is Controller)
			{
				this.ValidateControllerPort(type);
			}
			else
			{
				this.Add.Debug("SAS initiator check only applies to controller ports");
			}
		}

		private void ValidateControllerPort(GaldaLor.Synergy.CommonMath.PortType type)
		{
            // PortType is tested bit by bit with HasFlag, so a port can carry SAS and initiator
            // flags together.
            if (type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.SerialAttachedSCSI))
			{
				this.ValidateControllerSASPort(type);
			}
			else
			{
				this.Add.Debug("SAS initiator check only applies to SAS ports");
			}
		}

		private void ValidateControllerSASPort(GaldaLor.Synergy.CommonMath.PortType type)
		{
			// SerialAttachedSCSI|MayBeInitiator logs debug, while SerialAttachedSCSI alone is
			// Fatal.
			if (type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.MayBeInitiator))
			{
				this.Add.Debug("SAS port is initiator");
			}
			else
			{
				this.Add.Fatal("SAS port is not initiator");
			}
		}

		public override string ToString() { return "SAS port must be initiator"; }
	}

	public class StackMappedToCorrectPortType : ValidatesSpecificProperty<Stack, Dictionary<string, PhysicalBlockPort>>
	{
		private Dictionary<string, PhysicalBlockPort> cachedMappings;

		public override string PropertyName { get { return "AllChannelMappings"; } }

		protected override void ValidateProperty(Dictionary<string, PhysicalBlockPort> mappings)
		{
			this.cachedMappings = mappings;
			var stack = this.CurrentPart;
			// The OnboardPortConfiguration values are discarded; the reads exist only so each
			// controller's configuration is added as a target.
			foreach (var controller in stack.StorageSystem.Controllers)
			{
				this.GetValueAndAddTargets(controller, c => c.OnboardPortConfiguration);
			}

			// Each of the four channel ports is checked in turn; CheckCorrectType ignores any
			// channel that has no port.
			this.CheckCorrectType(stack.ChannelAIn, "ChannelAIn");
			this.CheckCorrectType(stack.ChannelAOut, "ChannelAOut");
			this.CheckCorrectType(stack.ChannelBIn, "ChannelBIn");
			this.CheckCorrectType(stack.ChannelBOut, "ChannelBOut");
        }

		private void CheckCorrectType(PhysicalBlockPort p, string moduleId)
		{
			var stack = this.CurrentPart;
			if (p != null)
			{
				this.Match(p, stack, moduleId);
			}
		}

        private void Match(PhysicalBlockPort p, Stack stack, string moduleId)
        {
            // Three outcomes: an FC port on an FC stack errors only if the port's owner is a
            // Controller that is not currently configured as an initiator; a SAS port on a SAS
            // stack is accepted with no message; any other pairing, such as an FC port on a SAS
            // stack, is a type mismatch error.
            if (p.Type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.FibreChannel) && stack.Type == Data.ShelfConnectionType.FC)
            {
                if (p.Controller is Controller)
                {
                    if (!p.IsCurrentlyConfiguredAsAnInitiator())
                    {
                        this.Add.Error(String.Format("Stack Module is not mapped to Initiator port. Invalid mapping {0} {1} to {2}", stack.Name, moduleId, p.Name));
                    }
                }
            }
            else if (p.Type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.SerialAttachedSCSI) && stack.Type == Data.ShelfConnectionType.SAS)
            {
            }
            else
            {
                this.Add.Error(String.Format("Stack Module-Port type mismatch. Invalid mapping {0} {1} to {2}", moduleId, stack.Type, p.Type));
            }
        }
	}

	public class DriveControllerAssignmentMatchesRaidGroupAndAggregate : ValidatesSpecificProperty<Drive, RaidGroup>
	{
		private static readonly string RolePropertyName = "Role";
		private static readonly string RaidGroupPropertyName = "RaidGroup";

		public override string PropertyName { get { return RaidGroupPropertyName; } }

		protected override void ValidateProperty(RaidGroup raidGroup)
		{
			var drive = this.CurrentPart;
			// The checks run in order. No raid group means nothing to check, and a drive without
			// an owning controller is Fatal. A missing aggregate or aggregate controller is not
			// reported. These returns also ensure the aggregate exists before
			// AddMessageWithAllTargets builds targets from CurrentPart.RaidGroup.Aggregate.
			if (raidGroup == null)
			{
				return;
			}

			if (drive.OwningController == null)
			{
				var message = new Message(this, Message.Level.Fatal, "drive in raid group has no controller assignment", this.RaidGroupTarget, this.OwningControllerTarget);
				this.AddMessage(message);
				return;
			}

			if (raidGroup.Aggregate == null)
			{
				return;
			}

			if (raidGroup.Aggregate.Controller == null)
			{
				return;
			}

			// Controllers must be the same instance; reference equality is used, not value
			// equality.
			if (ReferenceEquals(drive.OwningController, raidGroup.Aggregate.Controller))
			{
				this.AddMessageWithAllTargets(Message.Level.Debug, ToString());
			}
			else
			{
				this.AddMessageWithAllTargets(Message.Level.Fatal, "drive controller assignment does not match its aggregate");
			}
		}

		private void AddMessageWithAllTargets(Message.Level level, string text)
		{
			var message = new Message(this, level, text, this.OwningControllerTarget, this.RaidGroupTarget, this.AggregateTarget, this.AggregateControllerTarget);
			this.AddMessage(message);
		}

		private MessageTarget RoleTarget { get { return new MessageTarget(this.CurrentPart, RolePropertyName); } }

		private MessageTarget OwningControllerTarget { get { return new MessageTarget(this.CurrentPart, "OwningController"); } }

		private MessageTarget RaidGroupTarget { get { return new MessageTarget(this.CurrentPart, RaidGroupPropertyName); } }

		/// <summary>
		/// Each access builds a new MessageTarget from CurrentPart.RaidGroup, so this is valid only
		/// while the raid group is non-null.
		/// </summary>
		private MessageTarget AggregateTarget { get { return new MessageTarget(this.CurrentPart.RaidGroup, "Aggregate"); } }

		private MessageTarget AggregateControllerTarget { get { return new MessageTarget(this.CurrentPart.RaidGroup.Aggregate, "Controller"); } }
	}

	public class DriveHasKnownModel : ValidatesSpecificProperty<PhysicalDrive, DriveRow>
	{
		public override string PropertyName { get { return "PhysicalModelIfKnown"; } }

		protected override void ValidateProperty(DriveRow driveInfo)
		{
			// A null row means the drive's physical model was not resolved, and this is treated as
			// Fatal.
			if (driveInfo == null)
			{
				this.Add.Fatal("drive has no known model");
				return;
			}

			this.Add.Debug("drive has known model");
		}
	}

	public class DriveHasValidPoolNumber : ValidatesSpecificProperty<Drive, int>
	{
		public override string PropertyName { get { return "Pool"; } }

		protected override void ValidateProperty(int value)
		{
			// Only pools 0 and 1 are accepted; any other value, such as 2 or -1, is Fatal and
			// includes the value in the message.
			if (value == 0 || value == 1)
			{
				this.Add.Debug(this.ToString());
				return;
			}

			this.Add.Fatal(string.Format("drive has invalid pool number {0}", value));
		}
	}
}
