/*
 * Finds the concrete, non-obsolete types in this assembly that implement IValidate, and creates
 * one instance of each.
 */
namespace GaldaLor.Synergy.Model.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Finds all IValidate classes that are not abstract and not obsolete.
    /// </summary>
    public static class FindsValidators
    {
        public static IEnumerable<IValidate> ForScenarioModel
        {
            get
            {
                Assembly assembly = typeof(FindsValidators).Assembly;
                IEnumerable<Type> validationTypes =
                    assembly.GetTypes()
                        .Where(t => typeof(IValidate).IsAssignableFrom(t))
                        .Where(t => !t.IsAbstract)
                        .Where(t => !t.GetCustomAttributes(true).Any(a => a is ObsoleteAttribute));
                // The query is deferred, so each enumeration rescans the assembly and creates new
                // instances through each type's parameterless constructor.
                IEnumerable<IValidate> validators = validationTypes.Select(t => (IValidate)Activator.CreateInstance(t));
                return validators;
            }
        }
    }
}
