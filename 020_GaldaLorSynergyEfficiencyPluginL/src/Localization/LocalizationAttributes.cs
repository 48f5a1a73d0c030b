/*
 * Property-grid attributes whose constructor argument is a resource key. The shown text is looked
 * up through ResourceLoader.GetString on first read, not at construction. The display-name and
 * description attributes store the translated text back into the base value after that first
 * lookup. The category attribute uses the framework's own lazy GetLocalizedString hook.
 */
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization
{
    [AttributeUsage ( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    public sealed class GaldaLorDisplayNameAttribute
            : DisplayNameAttribute
    {
        private bool localized;

        public GaldaLorDisplayNameAttribute ( string resourceKey )
                : base ( resourceKey )
        {
            localized = false;
        }

        public override string DisplayName
        {
            get
            {
                // The flag limits the lookup to one call. Afterwards DisplayNameValue holds the
                // translated text and is never treated as a key again. A missing key yields null,
                // and that null is kept.
                if ( !localized )
                {
                    localized = true;
                    DisplayNameValue = ResourceLoader.GetString ( DisplayNameValue );
                }

                return base.DisplayName;
            }
        }
    }

    [AttributeUsage ( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    public sealed class GaldaLorCategoryAttribute
            : CategoryAttribute
    {
        public GaldaLorCategoryAttribute ( string name )
                : base ( name )
        {
        }

        /// <summary>
        /// CategoryAttribute calls this once, when Category is first read; a null result leaves the
        /// key itself as the category text.
        /// </summary>
        protected override string GetLocalizedString ( string name )
        {
            return ResourceLoader.GetString ( name );
        }
    }

    [AttributeUsage ( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
    public sealed class GaldaLorDescriptionAttribute
            : DescriptionAttribute
    {
        private bool localized;

        public GaldaLorDescriptionAttribute ( string resourceKey )
                : base ( resourceKey )
        {
            localized = false;
        }

        public override string Description
        {
            get
            {
                // Same one-time swap from key to translated text as the display-name attribute.
                if ( !localized )
                {
                    localized = true;
                    DescriptionValue = ResourceLoader.GetString ( DescriptionValue );
                }

                return base.Description;
            }
        }
    }
}
