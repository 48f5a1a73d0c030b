using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace GaldaLor.Synergy.BootStrap
{
    /// <summary>
    /// This class is intended to perform the "heavy lifting" of MEF plumbing.  Plug-in developers
    /// should use [ImportingConstructor] (for constructor injection) or else [Import] (for property injection).
    /// </summary>
    public class SynergyPartsComposer : IDisposable
    {
        private SynergyPartsCatalog catalog;
        private CompositionContainer container;

        public SynergyPartsComposer()
        {
            catalog = new SynergyPartsCatalog();
            container = new CompositionContainer(catalog);
        }

        /// <summary>
        /// Method to gain direct access to a container-managed object.
        /// </summary>
        /// <typeparam name="T">Interface type of managed object to be returned.</typeparam>
        /// <returns>Managed object</returns>
        [Obsolete("Implements dangerous Service Locator anti-pattern.")]
        public T GetObject<T>()
        {
            return container.GetExportedValueOrDefault<T>();
        }

        /// <summary>
        /// Parts composition by the MEF engine. This method needs to be called before using GetObject
        /// <param name="attributedTargets">The MEF attributed Target objects on which parts need to be 
        /// composed as part of an operation in which you want all parts in those objects to be available.</param>
        /// </summary>
        public void ComposeParts(params object[] attributedTargets)
        { 
            System.ComponentModel.Composition.AttributedModelServices.ComposeParts(container, attributedTargets);
        }

        #region IDisposable Members

        public void Dispose()
        {
            container.Dispose();
            catalog.Dispose();
        }

        #endregion
    }
}
