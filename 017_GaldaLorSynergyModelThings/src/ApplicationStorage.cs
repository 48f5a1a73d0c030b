/*
 * Records, for a scenario, which hosted application is tied to an untyped container object and
 * filer object, along with an integer container type. Deleting it clears those references before
 * handing on to the base class.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class ApplicationStorage : BelongsToScenario
    {
        /// <summary>
        ///  The Application.
        /// </summary>
        public HostedApplication Application
        {
            get;
            set;
        }

        /// <summary>
        ///  The container.
        /// </summary>
        public object Container
        {
            get;
            set;
        }

        /// <summary>
        ///  The filer.
        /// </summary>
        public object Filer
        {
            get;
            set;
        }

        /// <summary>
        ///  The container type.
        /// </summary>
        public int ContainerType
        {
            get;
            set;
        }

        /// <summary>
        /// Delete
        /// </summary>
        public override void Delete()
        {
            // The references are cleared before base deletion runs, so the deleted object no
            // longer holds the application, container or filer.
            Application = null;
            Container = null;
            Filer = null;
            base.Delete();
        }
    }
}
