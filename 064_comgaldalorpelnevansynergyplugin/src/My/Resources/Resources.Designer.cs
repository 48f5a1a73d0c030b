namespace com.galdalor.pelnevan.synergy.pluginAPI.My.Resources {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, HideModuleName, StandardModule]
    internal sealed class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("com.galdalor.pelnevan.synergy.pluginAPI.Resources", typeof(com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap CertificationBronze16x16
        {
            get
            {
                object objectValue = RuntimeHelpers.GetObjectValue(ResourceManager.GetObject("CertificationBronze16x16", resourceCulture));
                return (Bitmap) objectValue;
            }
        }

        internal static Bitmap CertificationGold16x16
        {
            get
            {
                object objectValue = RuntimeHelpers.GetObjectValue(ResourceManager.GetObject("CertificationGold16x16", resourceCulture));
                return (Bitmap) objectValue;
            }
        }

        internal static Bitmap CertificationNone16x16
        {
            get
            {
                object objectValue = RuntimeHelpers.GetObjectValue(ResourceManager.GetObject("CertificationNone16x16", resourceCulture));
                return (Bitmap) objectValue;
            }
        }

        internal static Bitmap CertificationSilver16x16
        {
            get
            {
                object objectValue = RuntimeHelpers.GetObjectValue(ResourceManager.GetObject("CertificationSilver16x16", resourceCulture));
                return (Bitmap) objectValue;
            }
        }

        internal static string LBL_ACTIVATION_ID
        {
            get
            {
                return ResourceManager.GetString("LBL_ACTIVATION_ID", resourceCulture);
            }
        }

        internal static string LBL_APP_VERSION
        {
            get
            {
                return ResourceManager.GetString("LBL_APP_VERSION", resourceCulture);
            }
        }

        internal static string LBL_AUTHORITATIVE_RESULT
        {
            get
            {
                return ResourceManager.GetString("LBL_AUTHORITATIVE_RESULT", resourceCulture);
            }
        }

        internal static string LBL_CAN_PUBLISH
        {
            get
            {
                return ResourceManager.GetString("LBL_CAN_PUBLISH", resourceCulture);
            }
        }

        internal static string LBL_COPIED_FROM_SOLUTION
        {
            get
            {
                return ResourceManager.GetString("LBL_COPIED_FROM_SOLUTION", resourceCulture);
            }
        }

        internal static string LBL_CREATED
        {
            get
            {
                return ResourceManager.GetString("LBL_CREATED", resourceCulture);
            }
        }

        internal static string LBL_CREATED_BY
        {
            get
            {
                return ResourceManager.GetString("LBL_CREATED_BY", resourceCulture);
            }
        }

        internal static string LBL_CREATED_DATE
        {
            get
            {
                return ResourceManager.GetString("LBL_CREATED_DATE", resourceCulture);
            }
        }

        internal static string LBL_CUSTOMER_NAME
        {
            get
            {
                return ResourceManager.GetString("LBL_CUSTOMER_NAME", resourceCulture);
            }
        }

        internal static string LBL_DATA_ID
        {
            get
            {
                return ResourceManager.GetString("LBL_DATA_ID", resourceCulture);
            }
        }

        internal static string LBL_DATA_RESULTS
        {
            get
            {
                return ResourceManager.GetString("LBL_DATA_RESULTS", resourceCulture);
            }
        }

        internal static string LBL_DATA_SELECTIONS
        {
            get
            {
                return ResourceManager.GetString("LBL_DATA_SELECTIONS", resourceCulture);
            }
        }

        internal static string LBL_DATA_SPECS
        {
            get
            {
                return ResourceManager.GetString("LBL_DATA_SPECS", resourceCulture);
            }
        }

        internal static string LBL_DATABASE_SOURCE
        {
            get
            {
                return ResourceManager.GetString("LBL_DATABASE_SOURCE", resourceCulture);
            }
        }

        internal static string LBL_DATABASE_VERSION
        {
            get
            {
                return ResourceManager.GetString("LBL_DATABASE_VERSION", resourceCulture);
            }
        }

        internal static string LBL_DENY_AUTHORITATIVE
        {
            get
            {
                return ResourceManager.GetString("LBL_DENY_AUTHORITATIVE", resourceCulture);
            }
        }

        internal static string LBL_DENY_SOLUTION_AS_BUILT
        {
            get
            {
                return ResourceManager.GetString("LBL_DENY_SOLUTION_AS_BUILT", resourceCulture);
            }
        }

        internal static string LBL_DENY_SOLUTION_AS_SOLD
        {
            get
            {
                return ResourceManager.GetString("LBL_DENY_SOLUTION_AS_SOLD", resourceCulture);
            }
        }

        internal static string LBL_DEV_DATA
        {
            get
            {
                return ResourceManager.GetString("LBL_DEV_DATA", resourceCulture);
            }
        }

        internal static string LBL_FRAMEWORK_VERSION
        {
            get
            {
                return ResourceManager.GetString("LBL_FRAMEWORK_VERSION", resourceCulture);
            }
        }

        internal static string LBL_LAST_MODIFIED
        {
            get
            {
                return ResourceManager.GetString("LBL_LAST_MODIFIED", resourceCulture);
            }
        }

        internal static string LBL_LOCALE
        {
            get
            {
                return ResourceManager.GetString("LBL_LOCALE", resourceCulture);
            }
        }

        internal static string LBL_MY_PORTFOLIO_ROOT
        {
            get
            {
                return ResourceManager.GetString("LBL_MY_PORTFOLIO_ROOT", resourceCulture);
            }
        }

        internal static string LBL_OPPORTUNITY_ID
        {
            get
            {
                return ResourceManager.GetString("LBL_OPPORTUNITY_ID", resourceCulture);
            }
        }

        internal static string LBL_PLUGIN_ID
        {
            get
            {
                return ResourceManager.GetString("LBL_PLUGIN_ID", resourceCulture);
            }
        }

        internal static string LBL_PLUGIN_NAME
        {
            get
            {
                return ResourceManager.GetString("LBL_PLUGIN_NAME", resourceCulture);
            }
        }

        internal static string LBL_PLUGIN_VERSION
        {
            get
            {
                return ResourceManager.GetString("LBL_PLUGIN_VERSION", resourceCulture);
            }
        }

        internal static string LBL_PUBLISHED_BY
        {
            get
            {
                return ResourceManager.GetString("LBL_PUBLISHED_BY", resourceCulture);
            }
        }

        internal static string LBL_PUBLISHED_DATE
        {
            get
            {
                return ResourceManager.GetString("LBL_PUBLISHED_DATE", resourceCulture);
            }
        }

        internal static string LBL_PUBLISHER_EMAIL
        {
            get
            {
                return ResourceManager.GetString("LBL_PUBLISHER_EMAIL", resourceCulture);
            }
        }

        internal static string LBL_SOLUTION_ID
        {
            get
            {
                return ResourceManager.GetString("LBL_SOLUTION_ID", resourceCulture);
            }
        }

        internal static string LBL_SOLUTION_METADATA
        {
            get
            {
                return ResourceManager.GetString("LBL_SOLUTION_METADATA", resourceCulture);
            }
        }

        internal static string LBL_SOLUTION_STATE
        {
            get
            {
                return ResourceManager.GetString("LBL_SOLUTION_STATE", resourceCulture);
            }
        }

        internal static string MSG_INVALID_LICENSE
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_LICENSE", resourceCulture);
            }
        }

        internal static string MSG_SINGLE_INSTANCE
        {
            get
            {
                return ResourceManager.GetString("MSG_SINGLE_INSTANCE", resourceCulture);
            }
        }

        internal static ImageListStreamer MyPortfolioImageList_ImageStream
        {
            get
            {
                object objectValue = RuntimeHelpers.GetObjectValue(ResourceManager.GetObject("MyPortfolioImageList.ImageStream", resourceCulture));
                return (ImageListStreamer) objectValue;
            }
        }

        internal static string TITLE_INVALID_LICENSE
        {
            get
            {
                return ResourceManager.GetString("TITLE_INVALID_LICENSE", resourceCulture);
            }
        }

        internal static string TITLE_SINGLE_INSTANCE
        {
            get
            {
                return ResourceManager.GetString("TITLE_SINGLE_INSTANCE", resourceCulture);
            }
        }
    }
}
