/*
 * Pairs a name with a delegate that builds a use case, so callers can create use cases without
 * knowing their classes; the parameterless MakeUseCase passes the stored Name to the delegate.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class UseCaseFactory : IUseCaseFactory
    {
        public delegate IUseCase UseCaseFactoryMethod ( string name );

        public UseCaseFactory ( string name, UseCaseFactoryMethod factoryMethod )
        {
            Name = name;
            FactoryMethod = factoryMethod;
        }

        /// <summary>
        /// The default factory gets a random GUID as its name, and its delegate ignores the name it
        /// receives, so the GenericUseCase keeps "generic" as its name.
        /// </summary>
        public UseCaseFactory ()
                : this ( Guid.NewGuid ().ToString (), n => new GenericUseCase () )
        {
        }

        public string Name { get; set; }

        public UseCaseFactoryMethod FactoryMethod { get; set; }

        public IUseCase MakeUseCase ()
        {
            return FactoryMethod ( Name );
        }

        public IUseCase MakeUseCase ( string name )
        {
            return FactoryMethod ( name );
        }
    }
}
