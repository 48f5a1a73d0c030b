/*
 * Exposes a fixed set of tool icons as static ImageSource properties, each found by string key in
 * one shared WPF ResourceDictionary. The dictionary is built once, by the static field
 * initializer, from a pack URI, and the Resources accessor hands that same instance to every
 * getter. On each read, a property passes its own key and the dictionary to the inherited GetImage
 * and returns whatever comes back. Callers need no set-up call, because the first use of the type
 * triggers the load. Keys join a tool name to a pixel size, and most tools come in 16, 32, 48, 64
 * and 128 pixel variants.
 */
using System.Windows;
using System.Windows.Media;

namespace GaldaLor.Synergy.Resources
{
    /// <summary>
    /// Derives from ResourceCollection to reach its static helpers CreateResourceDictionary and
    /// GetImage. Every member here is static, so callers go through the type name and never need an
    /// instance. Being public static properties, they can also be referenced from XAML with
    /// x:Static.
    /// </summary>
    public class PluginIcons : ResourceCollection
    {
        /// <summary>
        /// A static field initializer runs once per AppDomain, before the field is first read, so
        /// all getters share this one dictionary. The path is a WPF pack URI naming the
        /// CommonResources assembly and the PluginIconResources.xaml file inside it. If creating
        /// the dictionary throws, the type's initialization fails, and every later use of
        /// PluginIcons throws a TypeInitializationException instead.
        /// </summary>
        private static ResourceDictionary resources = ResourceCollection.CreateResourceDictionary("/CommonResources;component/PluginIconResources.xaml");
        /// <summary>
        /// Every getter below passes this instance to GetImage, and nothing in this class assigns
        /// the field again after initialization.
        /// </summary>
        private static ResourceDictionary Resources { get { return resources; } }

        /// <summary>
        /// Each getter does a new lookup on every read, and this class keeps no per-icon result of
        /// its own. The string must match the key used in the loaded XAML exactly. The compiler
        /// cannot check it, so a mismatch shows up only when the property is read at run time.
        /// </summary>
        public static ImageSource AdHoc16x16 { get { return GetImage("AdHoc16x16", Resources); } }
        public static ImageSource AdHoc32x32 { get { return GetImage("AdHoc32x32", Resources); } }
        public static ImageSource AdHoc48x48 { get { return GetImage("AdHoc48x48", Resources); } }
        public static ImageSource AdHoc64x64 { get { return GetImage("AdHoc64x64", Resources); } }
        public static ImageSource AdHoc128x128 { get { return GetImage("AdHoc128x128", Resources); } }

        /// <summary>
        /// Like every five-size group, this one runs from 16x16 to 128x128, with the property name
        /// always identical to its key string. When renaming either one, change both together.
        /// </summary>
        public static ImageSource CUA16x16 { get { return GetImage("CUA16x16", Resources); } }
        public static ImageSource CUA32x32 { get { return GetImage("CUA32x32", Resources); } }
        public static ImageSource CUA48x48 { get { return GetImage("CUA48x48", Resources); } }
        public static ImageSource CUA64x64 { get { return GetImage("CUA64x64", Resources); } }
        public static ImageSource CUA128x128 { get { return GetImage("CUA128x128", Resources); } }

        /// <summary>
        /// Sizes are square and written width x height. A caller wanting another size must choose
        /// the nearest listed one, because this class does no scaling.
        /// </summary>
        public static ImageSource GreenVisualizer16x16 { get { return GetImage("GreenVisualizer16x16", Resources); } }
        public static ImageSource GreenVisualizer32x32 { get { return GetImage("GreenVisualizer32x32", Resources); } }
        public static ImageSource GreenVisualizer48x48 { get { return GetImage("GreenVisualizer48x48", Resources); } }
        public static ImageSource GreenVisualizer64x64 { get { return GetImage("GreenVisualizer64x64", Resources); } }
        public static ImageSource GreenVisualizer128x128 { get { return GetImage("GreenVisualizer128x128", Resources); } }

        public static ImageSource HWU16x16 { get { return GetImage("HWU16x16", Resources); } }
        public static ImageSource HWU32x32 { get { return GetImage("HWU32x32", Resources); } }
        public static ImageSource HWU48x48 { get { return GetImage("HWU48x48", Resources); } }
        public static ImageSource HWU64x64 { get { return GetImage("HWU64x64", Resources); } }
        public static ImageSource HWU128x128 { get { return GetImage("HWU128x128", Resources); } }

        public static ImageSource HWUWeb16x16 { get { return GetImage("HWUWeb16x16", Resources); } }
        public static ImageSource HWUWeb32x32 { get { return GetImage("HWUWeb32x32", Resources); } }
        public static ImageSource HWUWeb48x48 { get { return GetImage("HWUWeb48x48", Resources); } }
        public static ImageSource HWUWeb64x64 { get { return GetImage("HWUWeb64x64", Resources); } }
        public static ImageSource HWUWeb128x128 { get { return GetImage("HWUWeb128x128", Resources); } }

        public static ImageSource QBW16x16 { get { return GetImage("QBW16x16", Resources); } }
        public static ImageSource QBW32x32 { get { return GetImage("QBW32x32", Resources); } }
        public static ImageSource QBW48x48 { get { return GetImage("QBW48x48", Resources); } }
        public static ImageSource QBW64x64 { get { return GetImage("QBW64x64", Resources); } }
        public static ImageSource QBW128x128 { get { return GetImage("QBW128x128", Resources); } }

        public static ImageSource QPS16x16 { get { return GetImage("QPS16x16", Resources); } }
        public static ImageSource QPS32x32 { get { return GetImage("QPS32x32", Resources); } }
        public static ImageSource QPS48x48 { get { return GetImage("QPS48x48", Resources); } }
        public static ImageSource QPS64x64 { get { return GetImage("QPS64x64", Resources); } }
        public static ImageSource QPS128x128 { get { return GetImage("QPS128x128", Resources); } }

        /// <summary>
        /// Long tool names follow the same pattern. The key is just the tool name with the size
        /// text appended, with no separator.
        /// </summary>
        public static ImageSource RequirementsWorkbench16x16 { get { return GetImage("RequirementsWorkbench16x16", Resources); } }
        public static ImageSource RequirementsWorkbench32x32 { get { return GetImage("RequirementsWorkbench32x32", Resources); } }
        public static ImageSource RequirementsWorkbench48x48 { get { return GetImage("RequirementsWorkbench48x48", Resources); } }
        public static ImageSource RequirementsWorkbench64x64 { get { return GetImage("RequirementsWorkbench64x64", Resources); } }
        public static ImageSource RequirementsWorkbench128x128 { get { return GetImage("RequirementsWorkbench128x128", Resources); } }

        public static ImageSource SDS16x16 { get { return GetImage("SDS16x16", Resources); } }
        public static ImageSource SDS32x32 { get { return GetImage("SDS32x32", Resources); } }
        public static ImageSource SDS48x48 { get { return GetImage("SDS48x48", Resources); } }
        public static ImageSource SDS64x64 { get { return GetImage("SDS64x64", Resources); } }
        public static ImageSource SDS128x128 { get { return GetImage("SDS128x128", Resources); } }

        /// <summary>
        /// The underscore keeps this tool name's trailing digit apart from the size. The key reads
        /// SDS4_16x16 rather than SDS416x16, which would be hard to tell apart from an SDS key. The
        /// XAML must use the same underscored form.
        /// </summary>
        public static ImageSource SDS4_16x16 { get { return GetImage("SDS4_16x16", Resources); } }
        public static ImageSource SDS4_32x32 { get { return GetImage("SDS4_32x32", Resources); } }
        public static ImageSource SDS4_48x48 { get { return GetImage("SDS4_48x48", Resources); } }
        public static ImageSource SDS4_64x64 { get { return GetImage("SDS4_64x64", Resources); } }
        public static ImageSource SDS4_128x128 { get { return GetImage("SDS4_128x128", Resources); } }

        public static ImageSource SEA16x16 { get { return GetImage("SEA16x16", Resources); } }
        public static ImageSource SEA32x32 { get { return GetImage("SEA32x32", Resources); } }
        public static ImageSource SEA48x48 { get { return GetImage("SEA48x48", Resources); } }
        public static ImageSource SEA64x64 { get { return GetImage("SEA64x64", Resources); } }
        public static ImageSource SEA128x128 { get { return GetImage("SEA128x128", Resources); } }

        /// <summary>
        /// The Legacy groups sit beside the current ones under separate keys, so both icon sets
        /// stay reachable. Editing the keys of one group leaves the other untouched.
        /// </summary>
        public static ImageSource SEALegacy16x16 { get { return GetImage("SEALegacy16x16", Resources); } }
        public static ImageSource SEALegacy32x32 { get { return GetImage("SEALegacy32x32", Resources); } }
        public static ImageSource SEALegacy48x48 { get { return GetImage("SEALegacy48x48", Resources); } }
        public static ImageSource SEALegacy64x64 { get { return GetImage("SEALegacy64x64", Resources); } }
        public static ImageSource SEALegacy128x128 { get { return GetImage("SEALegacy128x128", Resources); } }

        public static ImageSource StorEff16x16 { get { return GetImage("StorEff16x16", Resources); } }
        public static ImageSource StorEff32x32 { get { return GetImage("StorEff32x32", Resources); } }
        public static ImageSource StorEff48x48 { get { return GetImage("StorEff48x48", Resources); } }
        public static ImageSource StorEff64x64 { get { return GetImage("StorEff64x64", Resources); } }
        public static ImageSource StorEff128x128 { get { return GetImage("StorEff128x128", Resources); } }

        /// <summary>
        /// As with SEALegacy, these keys differ from the StorEff ones only by the Legacy infix, so
        /// a dropped word in either string silently selects the other tool's image.
        /// </summary>
        public static ImageSource StorEffLegacy16x16 { get { return GetImage("StorEffLegacy16x16", Resources); } }
        public static ImageSource StorEffLegacy32x32 { get { return GetImage("StorEffLegacy32x32", Resources); } }
        public static ImageSource StorEffLegacy48x48 { get { return GetImage("StorEffLegacy48x48", Resources); } }
        public static ImageSource StorEffLegacy64x64 { get { return GetImage("StorEffLegacy64x64", Resources); } }
        public static ImageSource StorEffLegacy128x128 { get { return GetImage("StorEffLegacy128x128", Resources); } }

        public static ImageSource SWB16x16 { get { return GetImage("SWB16x16", Resources); } }
        public static ImageSource SWB32x32 { get { return GetImage("SWB32x32", Resources); } }
        public static ImageSource SWB48x48 { get { return GetImage("SWB48x48", Resources); } }
        public static ImageSource SWB64x64 { get { return GetImage("SWB64x64", Resources); } }
        public static ImageSource SWB128x128 { get { return GetImage("SWB128x128", Resources); } }

        /// <summary>
        /// Only 16, 32 and 64 pixel properties exist for this tool. Code that asks every tool for a
        /// 48 or 128 pixel icon has to handle this group separately.
        /// </summary>
        public static ImageSource Importer16x16 { get { return GetImage("Importer16x16", Resources); } }
        public static ImageSource Importer32x32 { get { return GetImage("Importer32x32", Resources); } }
        public static ImageSource Importer64x64 { get { return GetImage("Importer64x64", Resources); } }

        /// <summary>
        /// ImporterOld offers the same three sizes as Importer. Its icons are kept under their own
        /// keys, so both image sets can be used side by side.
        /// </summary>
        public static ImageSource ImporterOld16x16 { get { return GetImage("ImporterOld16x16", Resources); } }
        public static ImageSource ImporterOld32x32 { get { return GetImage("ImporterOld32x32", Resources); } }
        public static ImageSource ImporterOld64x64 { get { return GetImage("ImporterOld64x64", Resources); } }

        /// <summary>
        /// From here on the groups return to the full five sizes. Whitespace differences in the
        /// declarations below have no effect on behaviour.
        /// </summary>
        public static ImageSource ExchangeSizer16x16 { get { return GetImage("ExchangeSizer16x16", Resources); } }
        public static ImageSource ExchangeSizer32x32 { get { return GetImage("ExchangeSizer32x32", Resources); } }
        public static ImageSource ExchangeSizer48x48 { get { return GetImage("ExchangeSizer48x48", Resources); } }
        public static ImageSource ExchangeSizer64x64 { get { return GetImage("ExchangeSizer64x64", Resources); } }
        public static ImageSource ExchangeSizer128x128{ get { return GetImage("ExchangeSizer128x128", Resources); } }

        public static ImageSource DBSizer16x16 { get { return GetImage("DBSizer16x16", Resources); } }
        public static ImageSource DBSizer32x32 { get { return GetImage("DBSizer32x32", Resources); } }
        public static ImageSource DBSizer48x48 { get { return GetImage("DBSizer48x48", Resources); } }
        public static ImageSource DBSizer64x64 { get { return GetImage("DBSizer64x64", Resources); } }
        public static ImageSource DBSizer128x128{ get { return GetImage("DBSizer128x128", Resources); } }

        public static ImageSource CustomApps16x16 { get { return GetImage("CustomApps16x16", Resources); } }
        public static ImageSource CustomApps32x32 { get { return GetImage("CustomApps32x32", Resources); } }
        public static ImageSource CustomApps48x48 { get { return GetImage("CustomApps48x48", Resources); } }
        public static ImageSource CustomApps64x64 { get { return GetImage("CustomApps64x64", Resources); } }
        public static ImageSource CustomApps128x128{ get { return GetImage("CustomApps128x128", Resources); } }

        /// <summary>
        /// The key is all capitals here. Lookup goes by the exact string passed, so the XAML entry
        /// must use the same capitalisation.
        /// </summary>
        public static ImageSource CIFS16x16 { get { return GetImage("CIFS16x16", Resources); } }
        public static ImageSource CIFS32x32 { get { return GetImage("CIFS32x32", Resources); } }
        public static ImageSource CIFS48x48 { get { return GetImage("CIFS48x48", Resources); } }
        public static ImageSource CIFS64x64 { get { return GetImage("CIFS64x64", Resources); } }
        public static ImageSource CIFS128x128 { get { return GetImage("CIFS128x128", Resources); } }

        /// <summary>
        /// To add a tool, put its images into the XAML under matching keys and add a block of
        /// getters like this one. Within this class nothing else lists the names, so the properties
        /// are the only record of which keys exist.
        /// </summary>
        public static ImageSource TRT16x16 { get { return GetImage("TRT16x16", Resources); } }
        public static ImageSource TRT32x32 { get { return GetImage("TRT32x32", Resources); } }
        public static ImageSource TRT48x48 { get { return GetImage("TRT48x48", Resources); } }
        public static ImageSource TRT64x64 { get { return GetImage("TRT64x64", Resources); } }
        public static ImageSource TRT128x128 { get { return GetImage("TRT128x128", Resources); } }

    }
}
