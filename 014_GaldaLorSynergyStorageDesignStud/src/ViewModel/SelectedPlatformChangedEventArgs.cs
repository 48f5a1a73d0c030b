/*
 * Carries a platform model row as event data, fixed once at construction and exposed read-only
 * through SelectedPlatformModel.
 */
using System;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public class SelectedPlatformChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly with a getter-only property, so handlers receiving these args cannot swap the
        /// row.
        /// </summary>
        private readonly PlatformModelRow platformModel;

        public SelectedPlatformChangedEventArgs(PlatformModelRow platformModel)
        {
            this.platformModel = platformModel;
        }

        public PlatformModelRow SelectedPlatformModel => platformModel;
    }
}
