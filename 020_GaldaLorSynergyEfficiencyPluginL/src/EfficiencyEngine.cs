/*
 * Keeps a set of workloads keyed by name together with solution options, and works out results per
 * vendor and year on demand, caching each one until a change arrives. Any change raised by a
 * workload, its provisioning options, disk choice, thin provisioning or the solution options
 * clears every cache. The first uncached request first runs a nested year-three calculation for
 * the same vendor. That calculation's per-site hardware then supplies the model hint for sites
 * that have no explicit model and release request. Each calculation is bracketed by starting and
 * finished events, and a site-hardware failure yields a null result plus failure notifications.
 * Caches and subscribers are not serialized, and OnDeserialized attaches no handlers, so change
 * tracking comes back only through AttachPropertyChangedEvent and
 * AttachOptionsPropertyChangedEventHandler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Only the workload dictionary, the options and the plain fields and flags are serialized;
    /// results, the sensed year-three hardware and all event subscribers are marked NonSerialized
    /// and start empty after a load.
    /// </summary>
    [Serializable]
    public class EfficiencyEngine
    {
        /// <summary>
        /// Keyed by each workload's Name. Keys are unique, and AddUseCase throws rather than
        /// overwrite a different workload that has the same name.
        /// </summary>
        private Dictionary<string, IUseCase> useCases = new Dictionary<string, IUseCase>();
        private SolutionOptions options;

        [NonSerialized]
        private Dictionary<int, ResultsForYearForVendor> oldResults = new Dictionary<int, ResultsForYearForVendor>();

        /// <summary>
        /// Result cache: vendor name, then years since purchase, then results. A null value is
        /// stored when hardware determination failed, so the same failing request returns null
        /// without recalculating until the next invalidation.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<int, ResultsForYearForVendor>> vendorSpecificOldResults =
            new Dictionary<string, Dictionary<int, ResultsForYearForVendor>>();

        /// <summary>
        /// Set to true by every InvalidateResults call, including the ones made from the
        /// constructor, so a fresh engine already reports true.
        /// </summary>
        public bool ModifiedByUser { get; set; }
        public bool IsErrorMessageDisplayed { get; set; }

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Lock-free subscription: read the current delegate, build the combined one, and publish
        /// it with CompareExchange only if the field still holds what was read. If another thread
        /// swapped it in between, the returned value differs and the loop retries from that value.
        /// The other events below follow the same pattern.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = _propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler replacedHandler = (PropertyChangedEventHandler)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                PropertyChangedEventHandler handler = _propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler replacedHandler = (PropertyChangedEventHandler)System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref
                    _propertyChanged, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
        }

        [NonSerialized]
        private CalculateResultsHandler _calculateResultsStarting;
        public event CalculateResultsHandler CalculateResultsStarting
        {
            add
            {
                CalculateResultsHandler handler = _calculateResultsStarting;
                CalculateResultsHandler newHandler;
                do
                {
                    newHandler = handler;
                    CalculateResultsHandler replacedHandler = (CalculateResultsHandler)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _calculateResultsStarting, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                CalculateResultsHandler handler = _calculateResultsStarting;
                CalculateResultsHandler newHandler;
                do
                {
                    newHandler = handler;
                    CalculateResultsHandler replacedHandler = (CalculateResultsHandler) System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref
                    _calculateResultsStarting, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
        }

        [NonSerialized]
        private CalculateResultsHandler _calculateResultsFinished;
        public event CalculateResultsHandler CalculateResultsFinished
        {
            add
            {
                CalculateResultsHandler handler = _calculateResultsFinished;
                CalculateResultsHandler newHandler;
                do
                {
                    newHandler = handler;
                    CalculateResultsHandler replacedHandler = (CalculateResultsHandler)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _calculateResultsFinished, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                CalculateResultsHandler handler = _calculateResultsFinished;
                CalculateResultsHandler newHandler;
                do
                {
                    newHandler = handler;
                    CalculateResultsHandler replacedHandler = (CalculateResultsHandler)System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref
                    _calculateResultsFinished, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
        }

        [NonSerialized]
        private Action<bool> _isExceptionOccurred;
        /// <summary>
        /// Raised with true after a calculation builds its results, and with false after a
        /// site-hardware determination failure.
        /// </summary>
        public event Action<bool> IsExceptionOccurred
        {
            add
            {
                Action<bool> handler = _isExceptionOccurred;
                Action<bool> newHandler;
                do
                {
                    newHandler = handler;
                    Action<bool> replacedHandler = (Action<bool>)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _isExceptionOccurred, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                Action<bool> handler = _isExceptionOccurred;
                Action<bool> newHandler;
                do
                {
                    newHandler = handler;
                    Action<bool> replacedHandler = (Action<bool>)System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref
                    _isExceptionOccurred, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
        }

        [NonSerialized]
        private SiteHardwareDeterminationFailedHandler _siteHardwareDeterminationFailed;
        /// <summary>
        /// Raised with the caught exception wrapped in event args before
        /// IsExceptionOccurred(false), and only for SiteHardwareDeterminationException.
        /// </summary>
        public event SiteHardwareDeterminationFailedHandler SiteHardwareDeterminationFailed
        {
            add
            {
                SiteHardwareDeterminationFailedHandler handler = _siteHardwareDeterminationFailed;
                SiteHardwareDeterminationFailedHandler newHandler;
                do
                {
                    newHandler = handler;
                    SiteHardwareDeterminationFailedHandler replacedHandler = (SiteHardwareDeterminationFailedHandler)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _siteHardwareDeterminationFailed, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                SiteHardwareDeterminationFailedHandler handler = _siteHardwareDeterminationFailed;
                SiteHardwareDeterminationFailedHandler newHandler;
                do
                {
                    newHandler = handler;
                    SiteHardwareDeterminationFailedHandler replacedHandler = (SiteHardwareDeterminationFailedHandler)System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref
                    _siteHardwareDeterminationFailed, replacedHandler, newHandler);
                }
                while (handler != newHandler);
            }
        }

        /// <summary>
        /// Year-three results that serve as the source for model hints. Null means not yet sensed
        /// or invalidated, and it is a single field rather than one per vendor, so whichever vendor
        /// triggered sensing supplies hints for later calculations of any vendor.
        /// </summary>
        [NonSerialized]
        private ResultsForYearForVendor sensedEndOfYear3 = null;
        /// <summary>
        /// True only while the nested year-three calculation runs. It stops that calculation from
        /// sensing again and keeps GetModelHint from reading the unfinished sensed results.
        /// </summary>
        private bool sensingHardware = false;

        /// <summary>
        /// The collections are set first because Clear and InvalidateResults touch the caches.
        /// Options are created after those calls, and the options handler is attached last so the
        /// options change event reaches this engine from the start.
        /// </summary>
        internal EfficiencyEngine()
        {
            PlatformModelRequests = new List<PlatformModelRequest>();
            Vendors = Enumerable.Empty<IVendor>();
            UseCaseFactories = Enumerable.Empty<IUseCaseFactory>();
            Clear();
            InvalidateResults();
            options = new SolutionOptions();
            AttachOptionsPropertyChangedEventHandler();
        }

        public IEnumerable<IVendor> Vendors { get; set; }

        public IEnumerable<IUseCaseFactory> UseCaseFactories { get; set; }

        /// <summary>
        /// A fresh copy on every call, so callers can iterate while workloads are added or removed.
        /// The order is the dictionary's enumeration order.
        /// </summary>
        public ReadOnlyCollection<IUseCase> UseCases
        {
            get
            {
                List<IUseCase> cases = new List<IUseCase>(useCases.Values);
                ReadOnlyCollection<IUseCase> result = new ReadOnlyCollection<IUseCase>(cases);
                return result;
            }
        }

        /// <summary>
        /// The setter does not move the options change handler; to replace options safely, call
        /// RemoveSolutionOptionsPropertyChangedEventHandler before and
        /// AttachOptionsPropertyChangedEventHandler after.
        /// </summary>
        public SolutionOptions Options
        {
            get { return options; }
            set { options = value; }
        }

        public int Count { get { return useCases.Count; } }

        public List<PlatformModelRequest> PlatformModelRequests { get; private set; }

        public void Clear()
        {
            useCases.Clear();
            OnPropertyChanged("UseCases");
            InvalidateResults();
        }

        /// <summary>
        /// A workload that is not already stored gets the current version string and the
        /// compression editability, then is stored under its name. A different workload with a
        /// taken name throws ArgumentException. The cast to GenericUseCase throws
        /// InvalidCastException for any other implementation. In every case handlers are attached,
        /// listeners are told and caches are cleared.
        /// </summary>
        public IUseCase AddUseCase(IUseCase useCase)
        {
            if (!useCases.ContainsValue(useCase))
            {
                if (useCases.ContainsKey(useCase.Name))
                {
                    throw new ArgumentException("Name conflict", "useCase");
                }
                useCase.DataOntapVersion = options.DataONTAPVersion;
                GenericUseCase genericUseCase = (GenericUseCase)useCase;
                bool showCompression;
                // "Auto" is tested first and short-circuits, so it never reaches the version
                // conversion and always leaves compression editable. Any explicit version below
                // 8.0.1 makes the compression fields read-only.
                if (options.DataONTAPVersion.Equals("Auto") || !((OntapVersion)options.DataONTAPVersion < (OntapVersion)"8.0.1"))
                {
                    showCompression = true;
                }
                else
                {
                    showCompression = false;
                }
                SetReadonlyAttributeOfCompressionProperties(genericUseCase, showCompression);
                useCases.Add(useCase.Name, useCase);
            }
            // This also runs when the same instance was already stored, not only for newly
            // inserted workloads.
            RemoveEventHandlers(useCase);
            AttachEventHandlers(useCase);
            OnPropertyChanged("UseCases");
            InvalidateResults();
            return useCase;
        }

        /// <summary>
        /// Removal is by name, so whatever workload is stored under that name is dropped. With
        /// notifyChange false no listener is told and the caches keep results that still include it
        /// until something else invalidates them.
        /// </summary>
        public void RemoveUseCase(IUseCase useCase, bool notifyChange)
        {
            useCases.Remove(useCase.Name);
            RemoveEventHandlers(useCase);
            if (notifyChange)
            {
                OnPropertyChanged("UseCases");
                InvalidateResults();
            }
        }

        /// <summary>
        /// Single throws InvalidOperationException if no vendor, or more than one, carries this
        /// exact name.
        /// </summary>
        public ResultsForYearForVendor GetResultsForYearForGaldaLor(int yearsSincePurchase)
        {
            IVendor vendor = Vendors.Single(v => v.Name.Equals("GaldaLor"));
            return GetResultsForVendorForYear(vendor, yearsSincePurchase);
        }

        /// <summary>
        /// Cache hit or miss, the same stored object is returned, including a cached null from a
        /// failed determination.
        /// </summary>
        public ResultsForYearForVendor GetResultsForVendorForYear(IVendor vendor, int yearsSincePurchase)
        {
            Dictionary<int, ResultsForYearForVendor> cache = GetOrCreateVendorResultCache(vendor);
            if (!cache.ContainsKey(yearsSincePurchase))
            {
                cache[yearsSincePurchase] = GetFreshResultsForYearForVendor(vendor, yearsSincePurchase);
            }
            return cache[yearsSincePurchase];
        }

        /// <summary>
        /// Keyed by name, so two vendor objects with the same Name share one cache.
        /// </summary>
        private Dictionary<int, ResultsForYearForVendor> GetOrCreateVendorResultCache(IVendor vendor)
        {
            string vendorName = vendor.Name;
            if (vendorSpecificOldResults.ContainsKey(vendorName))
            {
                return vendorSpecificOldResults[vendorName];
            }
            Dictionary<int, ResultsForYearForVendor> result = new Dictionary<int, ResultsForYearForVendor>();
            vendorSpecificOldResults[vendorName] = result;
            return result;
        }

        /// <summary>
        /// On empty caches, a request for year 1 first runs a year-three calculation with
        /// sensingHardware set, which fires its own starting and finished events. That result goes
        /// only to sensedEndOfYear3, never into the vendor cache, and the year-1 calculation then
        /// runs with hints from it. A request for year 3 on empty caches therefore calculates year
        /// three twice.
        /// </summary>
        private ResultsForYearForVendor GetFreshResultsForYearForVendor(IVendor vendor, int yearsSincePurchase)
        {
            if (ShouldSenseHardware())
            {
                SenseEndOfYear3HardwareForVendor(vendor);
            }
            // The finished event fires after both success and determination failure, but any other
            // exception escapes before it, leaving listeners with a start and no finish.
            OnCalculateResultsStarting();
            ResultsForYearForVendor result;
            try
            {
                result = new ResultsForYearForVendor(vendor, yearsSincePurchase, UseCases, GetModelHint);
                if (_isExceptionOccurred != null)
                {
                    _isExceptionOccurred(true);
                }
            }
            catch (SiteHardwareDeterminationException e)
            {
                // The caller caches this null, so later requests for this vendor and year return
                // null without retrying.
                result = null;
                if (_siteHardwareDeterminationFailed != null)
                {
                    _siteHardwareDeterminationFailed(this, new SiteHardwareDeterminationFailedEventArgs(e));
                }
                if (_isExceptionOccurred != null)
                {
                    _isExceptionOccurred(false);
                }
            }
            OnCalculateResultsFinished();
            return result;
        }

        private bool ShouldSenseHardware()
        {
            return !sensingHardware && sensedEndOfYear3 == null;
        }

        /// <summary>
        /// The finally block resets the flag even when an exception other than
        /// SiteHardwareDeterminationException escapes the nested calculation, so later requests are
        /// not locked out of hinting.
        /// </summary>
        private void SenseEndOfYear3HardwareForVendor(IVendor vendor)
        {
            try
            {
                sensingHardware = true;
                sensedEndOfYear3 = GetFreshResultsForYearForVendor(vendor, 3);
            }
            finally
            {
                sensingHardware = false;
            }
        }

        /// <summary>
        /// Order of choice: a request with both release and model set is used as is. Otherwise,
        /// once year-three hardware has been sensed, the largest model sensed at this site fills in
        /// release and model while the request's site basis and shelf class are kept. Otherwise the
        /// partial request is returned. During sensing the second step is skipped.
        /// </summary>
        private PlatformModelRequest GetModelHint(Site site, StoragePool pool)
        {
            if (site == null)
            {
                throw new ArgumentNullException("site");
            }
            PlatformModelRequest request = GetEffectivePlatformModelRequest(site);
            if (request != null && request.RequestedRelease != null && request.RequestedModel != null)
            {
                return request;
            }
            if (SensedEndOfYear3HardwareIsAvailable())
            {
                // Largest is measured by MaxRawCapacity_GB among the systems sensed for the same
                // site basis.
                BoundPlatformOSRow maxModel = FindBiggestModelInUseInSensedHardware(site);
                if (maxModel == null)
                {
                    return request;
                }
                if (request == null)
                {
                    return new PlatformModelRequest
                    {
                        SiteBasis = null,
                        ShelfClass = ShelfClass.MSATA,
                        RequestedRelease = maxModel.OperatingSystemReleaseRow,
                        RequestedModel = maxModel.PlatformModelRow
                    };
                }
                return new PlatformModelRequest
                {
                    SiteBasis = request.SiteBasis,
                    ShelfClass = request.ShelfClass,
                    RequestedRelease = maxModel.OperatingSystemReleaseRow,
                    RequestedModel = maxModel.PlatformModelRow
                };
            }
            return request;
        }

        /// <summary>
        /// Precedence is a request for this site's basis, then a request with a null basis, then a
        /// default with no release or model. SingleOrDefault throws InvalidOperationException if
        /// two requests share a basis, or two have a null basis. The default fallback means the
        /// result is never null.
        /// </summary>
        private PlatformModelRequest GetEffectivePlatformModelRequest(Site site)
        {
            PlatformModelRequest siteBasisedRequest = PlatformModelRequests.SingleOrDefault(request => request.SiteBasis == site.Basis);
            PlatformModelRequest anyBasisRequest = PlatformModelRequests.SingleOrDefault(request => request.SiteBasis == null);
            PlatformModelRequest defaultRequest = new PlatformModelRequest
            {
                RequestedRelease = null,
                RequestedModel = null,
                ShelfClass = ShelfClass.MSATA
            };
            return siteBasisedRequest ?? anyBasisRequest ?? defaultRequest;
        }

        private bool SensedEndOfYear3HardwareIsAvailable()
        {
            return !sensingHardware && sensedEndOfYear3 != null;
        }

        /// <summary>
        /// Single throws unless the sensed results hold exactly one hardware entry for this site's
        /// basis. Entries whose Tag is null are dropped. Ascending order followed by Reverse gives
        /// largest first, and among equal capacities the later one in the summary wins. First
        /// throws if every tag was null.
        /// </summary>
        private BoundPlatformOSRow FindBiggestModelInUseInSensedHardware(Site site)
        {
            ISiteHardware siteHardware = sensedEndOfYear3.SiteHardwareForAllSites.Single(siteHardware2 => siteHardware2.Site.Basis == site.Basis);
            // The summary is enumerated once for this count and again for the query below.
            if (siteHardware.SummarizeStorageSystemInformation().Count() == 0)
            {
                return null;
            }
            return siteHardware.SummarizeStorageSystemInformation()
                .Select(sysInfo => (BoundPlatformOSRow)sysInfo.Tag)
                .Where(bp => bp != null)
                .OrderBy(bp => bp.MaxRawCapacity_GB)
                .Reverse()
                .First();
        }

        private void OnCalculateResultsStarting()
        {
            if (_calculateResultsStarting != null)
            {
                _calculateResultsStarting(this, new EventArgs());
            }
        }

        private void OnCalculateResultsFinished()
        {
            if (_calculateResultsFinished != null)
            {
                _calculateResultsFinished(this, new EventArgs());
            }
        }

        private void OnPropertyChanged(string name)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Clears the per-vendor caches and also the sensed year-three hardware, so the next
        /// request senses again before calculating.
        /// </summary>
        public void InvalidateResults()
        {
            ModifiedByUser = true;
            oldResults.Clear();
            vendorSpecificOldResults.Clear();
            sensedEndOfYear3 = null;
            OnPropertyChanged("Results");
        }

        private void UseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateResults();
        }

        /// <summary>
        /// Runs on any options property change, not just a version change. With "Auto" the version
        /// comes from a default request's effective release, unlike AddUseCase, where "Auto" always
        /// allows compression. Every workload is updated and cast to GenericUseCase, then listeners
        /// are told and the caches cleared.
        /// </summary>
        private void SolutionOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OntapVersion releaseOntapVersion = OntapVersion.FromVersionString(new PlatformModelRequest().EffectiveRelease.Version);
            if (!Options.DataONTAPVersion.Equals("Auto"))
            {
                releaseOntapVersion = OntapVersion.FromVersionString(Options.DataONTAPVersion);
            }
            bool showCompression;
            if (!(releaseOntapVersion < (OntapVersion)"8.0.1"))
            {
                showCompression = true;
            }
            else
            {
                showCompression = false;
            }
            foreach (GenericUseCase useCase in UseCases)
            {
                useCase.DataOntapVersion = Options.DataONTAPVersion;
                SetReadonlyAttributeOfCompressionProperties(useCase, showCompression);
            }
            OnPropertyChanged("SolutionOptions");
            OnPropertyChanged("UseCases");
            InvalidateResults();
        }

        /// <summary>
        /// Sets the availability flag on the provisioning options and toggles editability of the
        /// two compression percentage properties, looked up by name on the workload's runtime type.
        /// </summary>
        private void SetReadonlyAttributeOfCompressionProperties(GenericUseCase useCase, bool useCompression)
        {
            useCase.WorkloadProvisioningOptions.CompressionOptionAvailable = useCompression;
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(useCase.GetType());
            SetReadonlyAttributeOfProperty(propertyDescriptorCollection["Compression_Percent"], useCase, useCompression);
            SetReadonlyAttributeOfProperty(propertyDescriptorCollection["DeduplicationPlusCompression_Percent"], useCase, useCompression);
        }

        /// <summary>
        /// Writes the private isReadOnly field of the ReadOnlyAttribute instance through
        /// reflection: read-only is the inverse of useCompression. The descriptors come from the
        /// type rather than from an instance, so the change is not tied to this single workload.
        /// The property must carry a ReadOnlyAttribute.
        /// </summary>
        private void SetReadonlyAttributeOfProperty(PropertyDescriptor propertyDescriptor, GenericUseCase useCase, bool useCompression)
        {
            var readonlyAttribute = (ReadOnlyAttribute)propertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];
            FieldInfo fieldInfo = readonlyAttribute.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)
                ?? readonlyAttribute.GetType().GetField("<IsReadOnly>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance); // Mono's name for the field
            fieldInfo.SetValue(readonlyAttribute, !useCompression);
        }

        /// <summary>
        /// Keeps the current version, or starts from "Auto" when it is null or empty. Only then, and
        /// when the first model request has a requested release, does it take that release version.
        /// The result is then written to the options and to every workload.
        /// </summary>
        public void AssignOptionsDataOntapVersionIfNull()
        {
            string dataONTAPversion = string.IsNullOrEmpty(Options.DataONTAPVersion) ? "Auto" : Options.DataONTAPVersion;
            if (string.IsNullOrEmpty(Options.DataONTAPVersion) && PlatformModelRequests.Count > 0 && PlatformModelRequests.First().RequestedRelease != null)
            {
                dataONTAPversion = PlatformModelRequests.First().RequestedRelease.Version;
            }
            options.DataONTAPVersion = dataONTAPversion;
            UseCases.ToList().ForEach(useCase => { useCase.DataOntapVersion = dataONTAPversion; });
        }

        /// <summary>
        /// Subscribes to every stored workload, for example after deserialization, which restores
        /// workloads without their subscribers.
        /// </summary>
        public void AttachPropertyChangedEvent()
        {
            UseCases.ToList().ForEach(useCase => AttachEventHandlers(useCase));
        }

        /// <summary>
        /// All four sources route to the same handler, so a change anywhere in a workload or its
        /// nested provisioning settings clears every cached result.
        /// </summary>
        private void AttachEventHandlers(IUseCase useCase)
        {
            useCase.PropertyChanged += UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.PropertyChanged += UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.DiskChoice.PropertyChanged += UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.ThinProvisioning.PropertyChanged += UseCase_PropertyChanged;
        }

        /// <summary>
        /// Must mirror AttachEventHandlers exactly, or a removed workload would keep invalidating
        /// this engine.
        /// </summary>
        private void RemoveEventHandlers(IUseCase useCase)
        {
            useCase.PropertyChanged -= UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.PropertyChanged -= UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.DiskChoice.PropertyChanged -= UseCase_PropertyChanged;
            useCase.WorkloadProvisioningOptions.ThinProvisioning.PropertyChanged -= UseCase_PropertyChanged;
        }

        public void AttachOptionsPropertyChangedEventHandler()
        {
            options.PropertyChanged += SolutionOptions_PropertyChanged;
        }

        public void RemoveSolutionOptionsPropertyChangedEventHandler()
        {
            options.PropertyChanged -= SolutionOptions_PropertyChanged;
        }

        /// <summary>
        /// Types not listed are left unchanged. The compression default copies
        /// CompressionOptionAvailable, so calling this after AddUseCase has set availability from
        /// the version gives compression only where the version allows it.
        /// </summary>
        public void SetDefaultDedupAndCompressionOptions(IUseCase useCase)
        {
            switch (useCase.Type)
            {
                case "File Sharing":
                case "Messaging":
                case "Engineering":
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseDeDuplication = true;
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseCompression = useCase.WorkloadProvisioningOptions.CompressionOptionAvailable;
                    break;
                case "Database":
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseDeDuplication = false;
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseCompression = useCase.WorkloadProvisioningOptions.CompressionOptionAvailable;
                    break;
                case "Virtualization":
                case "Other":
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseDeDuplication = true;
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseCompression = false;
                    break;
                case "Application Development":
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseDeDuplication = false;
                    useCase.WorkloadProvisioningOptions.GaldaLor_UseCompression = false;
                    break;
            }
        }

        /// <summary>
        /// Runs after deserialization to rebuild the non-serialized caches as empty collections and
        /// to supply options when the stream carried none. Event fields come back null, so no
        /// listener is subscribed until something subscribes again.
        /// </summary>
        [OnDeserialized]
        protected void OnDeserialized(StreamingContext context)
        {
            oldResults = new Dictionary<int, ResultsForYearForVendor>();
            vendorSpecificOldResults =
                new Dictionary<string, Dictionary<int, ResultsForYearForVendor>>();
            sensedEndOfYear3 = null;
            if (options == null)
            {
                options = new SolutionOptions();
            }
        }
    }
}
