using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Building
{
    public class StackBuilder
    {        
        private const int SasShelfFirstShelfNumoffset = 10;
        private const int SasShelfLastShelfNumber = 90;
        private const int SasShelfGapBetweenFirstShelfNumbers = 10;
        private const int FcShelfMaxShelfAllowedInStack = 6;
        private const int SasShelfMaxShelfAllowedInStack = 10;
        private const string DS4486 = "DS4486";
        private const string DS4483 = "DS4483";
        private const string DS4246 = "DS4246";

        private readonly StorageSystem system;
        public bool SegregateSASSATADisks { get; set; }

        public StackBuilder(StorageSystem system)
        {
            this.system = system;
            this.SegregateSASSATADisks = false;
        }
        
        public void DeleteStacks()
        {
            system.Stacks.ToList().ForEach(stack => stack.Delete());
        }

        public void BuildStacks()
        {            
            var shelfSiteBasedGroups = system.Shelves
                .Where(shelf => !shelf.IsEmbedded)
                .GroupBy(s => s.Site);

            // Each site is grouped on its own, so stacks never mix sites. SAS numbering still runs
            // across all sites.
            shelfSiteBasedGroups.ToList().ForEach(g => BuildStacks(g));
        }

        /// <summary>
        /// Building of stacks happens in three phases.
        /// Phase 1: this method creates the groups of shelves which will be built into stacks. 
        /// </summary>
        /// <param name="externalShelves"></param>
        private void BuildStacks(IEnumerable<Shelf> externalShelves)
        {
            // Checking if any shelf has disks from different pools
            CheckIfShelfHasDrivesOfMixedPool(externalShelves);

            this.GroupShelvesWithFCConnection(externalShelves);

            this.GroupShelvesWithSASConnection(externalShelves);            
        }

        private void CheckIfShelfHasDrivesOfMixedPool(IEnumerable<Shelf> externalShelves)
        {
            // Throws on the first shelf whose drives belong to more than one pool, before any
            // stack is built for the site.
            externalShelves.ToList().ForEach(shelf =>
                {
                    var shelfPoolBasedGroups = shelf.Drives.GroupBy(drive => drive.Pool);
                    if (shelfPoolBasedGroups.Count() > 1)
                    {
                        throw new InvalidOperationException("Shelf cannot have Drives from different Pools");
                    }
                });
        }


        /// <summary>
        /// For the shelves with FC Connection type , grouping them by DriveType within a shelf and then creating stacks
        /// </summary>
        /// <param name="externalShelves"></param>
        private void GroupShelvesWithFCConnection(IEnumerable<Shelf> externalShelves)
        {
            IEnumerable<Shelf> shelvesWithFCConnection =
                from shelf in externalShelves
                where (shelf.ShelfModelIfKnown != null
                    && shelf.ShelfModelIfKnown.GetConnectionType() == ShelfConnectionType.FC)
                select shelf;

            // FC stacks are capped at 6 shelves here, whatever the FabricMetroCluster limit of 2
            // used when adding shelves later.
            this.GroupShelvesWithDriveTypeForDS14Shelf(shelvesWithFCConnection, 6);
        }

        private void GroupShelvesWithSASConnection(IEnumerable<Shelf> externalShelves)
        {
            IEnumerable<Shelf> shelvesWithSASConnectionWithFC =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS4243, DriveType.SSD));
            // Only shelves whose first drive is SSD are picked here, into their own stacks.
            this.CreateShelfGroupsAndCreateStacks(shelvesWithSASConnectionWithFC, 10);

            if (SegregateSASSATADisks)
            {
                IEnumerable<Shelf> shelvesWithSASConnectionWithSAS =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS4243, DriveType.FC_SAS));
                this.CreateShelfGroupsAndCreateStacks(shelvesWithSASConnectionWithSAS, 10);

                IEnumerable<Shelf> shelvesWithSASConnectionWithSATA =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS4243, DriveType.SATA));
                this.CreateShelfGroupsAndCreateStacks(shelvesWithSASConnectionWithSATA, 10);
            }
            else
            {
                IEnumerable<Shelf> shelvesWithSASConnectionWithSASandSATA =
                externalShelves.Where(shelf => IsShelfClassExcluding(shelf, ShelfClass.DS4243, DriveType.SSD));
                this.CreateShelfGroupsAndCreateStacks(shelvesWithSASConnectionWithSASandSATA, 10);
            }

            IEnumerable<Shelf> shelvesWithSASConnectionWithSSD =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS2246));
            this.CreateShelfGroupsAndCreateStacks(shelvesWithSASConnectionWithSSD, 10);

            IEnumerable<Shelf> shelvesWithMSATAConnection =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS4486));
            // DS4486 and DS4246 stacks are capped at 5 shelves in this pass.
            this.CreateShelfGroupsAndCreateStacks(shelvesWithMSATAConnection, 5);

            IEnumerable<Shelf> shelvesWithMSAS12GBConnection =
                externalShelves.Where(shelf => IsShelfClass(shelf, ShelfClass.DS4246));
            this.CreateShelfGroupsAndCreateStacks(shelvesWithMSAS12GBConnection, 5);
        }

        private static bool IsShelfClass(Shelf shelf, ShelfClass shelfClass)
        {
            if (shelf.ShelfModelIfKnown != null)
            {
                return shelf.ShelfModelIfKnown.GetClass() == shelfClass;
            }
            return false;
        }

        private static bool IsShelfClass(Shelf shelf, ShelfClass shelfClass, DriveType driveType)
        {

            // Only the first drive's class is checked, so a shelf with no drives never matches.
            return IsShelfClass(shelf, shelfClass) && shelf.Drives.Count > 0 &&  shelf.Drives.First().DriveClass == driveType;                       
        }

        private static bool IsShelfClassExcluding(Shelf shelf, ShelfClass shelfClass, DriveType notDriveType)
        {
            return IsShelfClass(shelf, shelfClass) && shelf.Drives.Count > 0 &&  shelf.Drives.First().DriveClass != notDriveType;      
        }
                
        /// <summary>
        /// For the given shelves, grouping them based on DriveType (if shelf has FC and SAS in same shelf) and creating stacks
        /// </summary>
        /// <param name="shelves"></param>
        /// <param name="maxShelves"></param>
        private void GroupShelvesWithDriveTypeForDS14Shelf(IEnumerable<Shelf> shelves, int maxShelves)
        {
            List<Shelf> shelfWithFCSASDrives = new List<Shelf>();
            List<Shelf> shelfWithSATADrives = new List<Shelf>();
            List<Shelf> shelfWithSSDDrives = new List<Shelf>();
                
            // A shelf with several drive classes is added to each matching list, so it is placed
            // in more than one group. A later group's stack then overwrites its Stack and Number.
            shelves.ToList().ForEach(shelf =>
                                     shelf.Drives.GroupBy(drive => drive.DriveClass).ToList().ForEach(group=>
                                     {
                                         if(group.Key == DriveType.FC_SAS)
                                         {
                                             shelfWithFCSASDrives.Add(shelf);
                                         }
                                         else if(group.Key == DriveType.SATA)
                                         {
                                             shelfWithSATADrives.Add(shelf);
                                         }
                                         else if (group.Key == DriveType.SSD)
                                         {
                                             shelfWithSSDDrives.Add(shelf);
                                         }
                                     }));

            CreateShelfGroupsAndCreateStacks(shelfWithFCSASDrives, maxShelves);
            CreateShelfGroupsAndCreateStacks(shelfWithSATADrives, maxShelves);
            CreateShelfGroupsAndCreateStacks(shelfWithSSDDrives, maxShelves);
        }

        /// <summary>
        /// Creates Shelf Groups based on maximum shelves allowed for the set of shelves and calls the method to create stacks for the shelf groups
        /// </summary>
        /// <param name="shelves"></param>
        /// <param name="maxShelves"></param>
        private void CreateShelfGroupsAndCreateStacks(IEnumerable<Shelf> shelves, int maxShelves)
        {
            List<List<Shelf>> shelfGroups = new List<List<Shelf>>();
            // Shelves are split in order into chunks of maxShelves, e.g. 23 shelves with a cap of
            // 10 give groups of 10, 10 and 3. Empty input gives no groups and no stacks.
            for (int i = 0; i < shelves.Count(); i++)
            {
                if (i % maxShelves == 0)
                {
                    shelfGroups.Add(new List<Shelf>());
                }
                // ElementAt and Count run the query again on each pass. The order must therefore
                // stay the same from one pass to the next.
                shelfGroups[shelfGroups.Count() - 1].Add(shelves.ElementAt(i));
            }

            AssignShelfNumberForShelvesinEachStack(shelfGroups);

            CreateStacksForEachShelfGroup(shelfGroups);

        }

        /// <summary>
        /// Assigning Shelf Number for shelves in each group
        /// For FC shelves: the shelf number is sequentially assigned within the group of shelves
        /// For SAS shelves: the shelf number is sequentially assigned within the group of shelves w.r.t all SAS shelves of storagesystem
        /// </summary>
        /// <param name="shelfGroups"></param>
        private void AssignShelfNumberForShelvesinEachStack(List<List<Shelf>> shelfGroups)
        {
            // This is read once before any group is numbered, and the counter then runs on through
            // every group. Stacks are created only after numbering, so shelves numbered in this
            // call are not seen by the read. Two groups of 3 starting at 10 get 10–12 and 13–15.
            int shelfNumberSASShelves = this.GetNextShelfNumberForSASShelves();

            shelfGroups.ToList().ForEach(shelves =>
                 {
                     // DS14 numbering restarts at 1 in every group, so each FC stack numbers its
                     // own shelves 1, 2, 3 and so on.
                     int shelfNumberFCShelves = 1;

                     // Every shelf here must have a known model, or GetClass is called on null.
                     shelves.Where(shelf => shelf.ShelfModelIfKnown.GetClass() == ShelfClass.DS14).ToList().ForEach(shelf =>
                     {
                         shelf.Number = shelfNumberFCShelves;
                         shelfNumberFCShelves++;
                     });

                     shelves.Where(shelf => shelf.ShelfModelIfKnown.GetClass() != ShelfClass.DS14).ToList().ForEach(shelf =>
                     {
                         shelf.Number = shelfNumberSASShelves;
                         shelfNumberSASShelves++;
                     }
                 );
                 });
        }

        /// <summary>
        /// Gets the next shelf number which will be used for SAS shelf groups
        /// </summary>
        /// <returns></returns>
        private int GetNextShelfNumberForSASShelves()
        {
            // The next SAS number is taken across the whole system, not per stack or per site. A
            // shelf counts only once it has a stack whose type is not FC, so shelves still waiting
            // for a stack are ignored.
            IEnumerable<Shelf> sasShelves = this.system.Shelves.Where(shelf => !shelf.IsEmbedded && shelf.Stack != null && !(shelf.Stack.Type == ShelfConnectionType.FC));

            // With no SAS shelves in stacks yet, numbering starts at 10. Otherwise it is one more
            // than the highest number in use, e.g. a maximum of 34 gives 35.
            if (sasShelves.Count() > 0)
                return sasShelves.Max(s => s.Number) + 1;
            else
                return SasShelfFirstShelfNumoffset;
        }

        /// <summary>
        /// For each shelf goup, creates stack and assigns it to shelves
        /// </summary>
        /// <param name="shelfGroups"></param>
        private void CreateStacksForEachShelfGroup(List<List<Shelf>> shelfGroups)
        {
            shelfGroups.ToList().ForEach(shelves =>
            {
                Stack stack = new Stack {
                                            StorageSystem = system, 
                                            Type = shelves.First().ShelfModelIfKnown.GetConnectionType()
                                        };
                ExtendsToProvideAutonaming.AutoName(stack);
                shelves.ToList().ForEach(shelf => shelf.Stack = stack);
            });
        }

        /// <summary>
        /// Accommodates the newly added shelves to existing stacks/new stacks
        /// 
        /// STEP 1. Sorts shelves based on model and drive capacity. Then for each shelf, we try to find a stack which they can be attached
        ///             - if a new stack is created, name it accordingly and fill it with shelf
        ///             - if a stack is found, check if shelf is empty - If yes, accommodate shelf in the stack
        ///             - If no, check if the stack has suitable space for shelves.
        ///                     - If yes, accommodate shelf in the stack
        ///                     - If no, create a new stack for shelf and add it to the new stack
        ///             After ensuring the shelf has been accommodated into the stack using one of the scenarios
        ///             we find the proper shelf number
        ///               --> For SAS shelves, simply find the max shelf number across SAS shelves and add +1
        /// </summary>
        public void AccommodateNewlyAddedShelves()
        {
            if (CheckIfNewShelvesAreAvailable())
            {
                var shelvesFromPoolAndSite = from shelf in this.system.Shelves
                                             where !shelf.IsEmbedded && shelf.Drives.Count > 0 && shelf.Stack == null
                                             orderby shelf.Model, shelf.Drives.First().CapacitySummary.RawMarketingCapacity.Value
                                             select shelf;

                foreach (Shelf shelf in shelvesFromPoolAndSite)
                {
                    AddShelfToStack(shelf);
                }
            }
        }
        
        private void AddShelfToStack(Shelf shelf)
        {
            Stack stack = this.FindStackWhichCanAccommodateShelves(shelf);
            // A new stack takes its type from the shelf's connection type. That type then decides
            // which numbering rule below is used.
            if (stack == null)
            {
                stack = new Stack
                {
                    StorageSystem = system,
                    Type = shelf.ShelfModelIfKnown.GetConnectionType()
                };
                ExtendsToProvideAutonaming.AutoName(stack);
            }

            if (stack.Type != ShelfConnectionType.FC) // If stack is SAS, next shelf number is derived using GetNextShelfNumberForSASShelves function
            {
                int shelfNumber = GetNextShelfNumberForSASShelves();

                // The rounding applies only to the first shelf placed in a stack. Later shelves in
                // the same stack take the next free number across all SAS shelves, so numbers stay
                // consecutive inside a stack.
                if (stack.Shelves.Count == 0 && shelfNumber < SasShelfLastShelfNumber && shelfNumber % SasShelfGapBetweenFirstShelfNumbers != 0)
                {
                    // Rounds the first number of a new SAS stack up to the next multiple of 10,
                    // e.g. 23 becomes 30 and 40 stays 40. This applies only while the next free
                    // number is below 90; at 90 or above the number is used as it is.
                    shelfNumber = (int)(Math.Ceiling((double)shelfNumber / SasShelfGapBetweenFirstShelfNumbers) * SasShelfGapBetweenFirstShelfNumbers);
                }

                shelf.Number = shelfNumber;
            }
            else // If stack is FC, shelf number is obtained by taking the max shelf number in the stack and add 1 (1 is considered if stack is empty)
            {
                // FC shelves are numbered inside their own stack, starting at 1 in an empty stack
                // and otherwise one more than the highest number there.
                shelf.Number = stack.Shelves.Count > 0 ? stack.Shelves.Max(s => s.Number) + 1 : 1;                
            }

            // The stack is assigned last, so the SAS number search above does not see this shelf
            // yet.
            shelf.Stack = stack;
        }

        private bool CheckIfNewShelvesAreAvailable()
        {
            return this.system.Shelves.Where(shelf => !shelf.IsEmbedded && shelf.Stack == null).Count() > 0;
        }

        /// <summary>
        /// Given a shelf, this method returns a stack that can accommodate the shelf
        /// - First, the compatible stacks are found using CanStackAccommodate
        /// - Second, we give the preference based on shelf type match - ex: DS14, DS2246
        ///             --> For example, a DS4246 1G may be compatible with DS2246 but it is not the preferred one. To support this adding preference
        /// Later (in AddShelfToStack), if stack is created newly, it is named accordingly
        /// </summary>
        /// <param name="shelf"></param>
        /// <returns></returns>
        private Stack FindStackWhichCanAccommodateShelves(Shelf shelf)
        {
            // Find the compatible stacks (non-embedded)
            IEnumerable<Stack> compatibleStacks = this.system.Stacks.Where(stack => this.CanStackAccommodateShelf(stack, shelf));

            // From the comaptible stacks, let's give preference to stack if shelf type matches
            IEnumerable<Stack> stacksWithPreference = compatibleStacks.Where(s => s.Shelves.Count == 0 || s.Shelves.First().ShelfModelIfKnown == shelf.ShelfModelIfKnown);

            if (stacksWithPreference.FirstOrDefault() != null)
                return stacksWithPreference.FirstOrDefault();
            else
                return compatibleStacks.FirstOrDefault();
        }

        /// <summary>
        /// Gets the maximum number of shelves allowed for a stack based on the model, DriveType of the shelf
        /// </summary>
        private int FindStackMaxShelf(Shelf shelf) 
        {
            ShelfConnectionType shelfConnectionType = shelf.ShelfModelIfKnown.GetConnectionType();
            // The default cap is 6 shelves for FC stacks and 10 for the other connection types.
            int stackMaxShelf = shelfConnectionType.Equals(ShelfConnectionType.FC) ? FcShelfMaxShelfAllowedInStack : SasShelfMaxShelfAllowedInStack;
            
            // Model-name checks come before the FabricMetroCluster check, so a DS4486, DS4483 or
            // DS4246 shelf is never given the cap of 2.
            if (shelf.ShelfModelIfKnown.ShelfName.Equals(StackBuilder.DS4486) || shelf.ShelfModelIfKnown.ShelfName.Equals(StackBuilder.DS4483))
            {
                stackMaxShelf = 5;
            }
            else if (shelf.ShelfModelIfKnown.ShelfName.Equals(StackBuilder.DS4246))
            {
                // For DS4246 the cap is a carrier total divided by the carrier slot count. With
                // SSD the total is 96, otherwise 240; e.g. 24 slots gives 4 or 10 shelves. Integer
                // division drops any remainder.
                stackMaxShelf = ((shelf.Drives.Any(p => p.DriveClass == DriveType.SSD) ? 
                    96 :
                    240)/ shelf.ShelfModelIfKnown.CarrierSlotCount);               
            }
            else if (system.IsFabricMetroCluster() && IsShelfClass(shelf, ShelfClass.DS14, DriveType.FC_SAS))
            {
                stackMaxShelf = 2;
            }

            return stackMaxShelf;
        }
        
        /// <summary>
        /// Checks if the shelf can be accommodated into the stack
        /// </summary>
        /// <param name="stack"></param>
        /// <returns>true if the shelf can be accommodated</returns>
        private bool CanStackAccommodateShelf(Stack stack, Shelf shelf)
        {
            //Checking if there is shelf in the stack already, because if there are no shelves we can add new shelf to the Stack
            ShelfConnectionType shelfConnectionType = shelf.ShelfModelIfKnown.GetConnectionType();
            // The cap comes from the shelf being added, not from the shelves already in the stack.
            int stackMaxShelf = this.FindStackMaxShelf(shelf);

            // An empty stack only needs a matching connection type and the SSD check. A stack that
            // has shelves also checks the cap and compatibility with its first shelf. That first
            // shelf stands for the whole stack, so mixing is never checked against the other
            // shelves.
            return stack.Type.Equals(shelfConnectionType) &&
                this.CanStackAccommodateSSDShelf(stack, shelf) &&
                (stack.Shelves.Count == 0 || stack.Shelves.Count < stackMaxShelf && this.CanShelfBeMixedInStack(stack.Shelves.FirstOrDefault(), shelf));
        }

        /// <summary>
        /// Checks if < N shelves in a stack contain SSD, where N is number of nodes. All models except the special ones set N to 4.
        /// This model-dependent condition needs to run here 
        ///      - in combination with current shelfs (shelf being added) SSD as we need to knwo if shelf matches the criteria - lets say we have 3 shelves already and last will fail the criteria - we need to know this while shelf is beign added
        ///      - we need to ensure that no SSSD shelf has been accommodated regardless of whether the shelf being added has SSD.
        ///      The latter is because new shelves are not always added to stack based on order. This is why the check has to also run when the shelf being added perhaps does not have SSD
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="shelf"></param>
        /// <returns></returns>
        private bool CanStackAccommodateSSDShelf(Stack stack, Shelf shelf)
        {
            // A shelf with no SSD drives is always accepted here. The limit only stops an SSD
            // shelf from joining a stack that already holds nodeCount SSD shelves.
            if (!IsShelfContainsSSDDrive(shelf))
                return true;

            int nodeCount = 4; // Default count   
            // Needs a bound platform on the storage system. The platform family name decides the
            // SSD shelf limit: 3 for FAS2240, 2 for FAS2220, 4 otherwise.
            PlatformFamilyRow platformFamilyRow = stack.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PlatformFamilyRow;


            if (platformFamilyRow.Name == "FAS2240")
            {
                nodeCount = 3;
            }
            else if (platformFamilyRow.Name == "FAS2220")
            {
                nodeCount = 2;
            }

            // Ensure that we always count 0-SSSD shelves in a stack - because we do not know the order and hence can't do an incremental count which depends on the order
            if (stack.Shelves.Where(s => IsShelfContainsSSDDrive(s)).Count() >= nodeCount)
            {
                return false;
            }

            return true;
        }

        private bool IsShelfContainsSSDDrive(Shelf shelf)
        {
            return shelf.Drives.Where(d => d.DriveClass == DriveType.SSD).Any();
        }


        /// <summary>
        /// Checks if shelf-1 and shelf-2 are compatible
        /// </summary>
        /// <param name="shelf1"></param>
        /// <param name="shelf2"></param>
        /// <returns>true if shelf1 and shelf2 are compatible</returns>
        private bool CanShelfBeMixedInStack(Shelf shelf1, Shelf shelf2)
        {
            if (shelf1.Site == shelf2.Site               
                && PoolsMatchOrUnspecified(shelf1, shelf2))
            {
                Drive drive1 = shelf1.Drives.FirstOrDefault();
                Drive drive2 = shelf2.Drives.FirstOrDefault();

                // Drive classes must match only when segregation is on. A stack or shelf without
                // drives is never compatible.
                if (drive1 != null && drive2 != null
                    && (drive1.DriveClass == drive2.DriveClass || !this.SegregateSASSATADisks))
                {
                    return BuildCompatibilty(shelf1, shelf2).IsCompatible();
                }

                return false;
            }
            else
            {
                return false;
            }
        }
        

        private static bool PoolsMatchOrUnspecified(Shelf shelf1, Shelf shelf2)
        {
            // A missing or empty drive list on either side counts as a match, so the check passes.
            return shelf1.Drives == null || shelf2.Drives == null ||
                                     !shelf1.Drives.Any() || !shelf2.Drives.Any() ||
                                shelf1.Drives.First().Pool == shelf2.Drives.First().Pool;
        }

        public static ICompatibility BuildCompatibilty(Shelf shelf1, Shelf shelf2)
        {
            return new ShelfStackCompatibility
            (
                shelf1.ShelfModelIfKnown.GetClass(),
                shelf1.Drives.First().DriveClass,
                shelf2.ShelfModelIfKnown.GetClass(),
                shelf2.Drives.First().DriveClass
            );

        }
    }
}
