/*
 * Hands out a validation engine for a scenario model, built from the validators that
 * FindsValidators supplies. MakeEngine reuses an engine cached under weak references while the
 * model and the engine are both alive, and otherwise builds and caches a fresh one.
 */
using System;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Class that is responsible for building up
    /// a good validation engine to use and providing
    /// it.
    /// </summary>
    public static class ModelValidatorFactory
    {
        static ModelValidatorFactory()
        {
            cache = new Dictionary<WeakReference, WeakReference>();
        }

        public static IGetValidationMessages MakeEngine(ScenarioModel model)
        {
            foreach (var each in cache.ToList())  // ToList prevents mod while iterate error
            {
                if (each.Key.IsAlive && ReferenceEquals(each.Key.Target, model))
                {
                    // If the engine has been collected, the entry is removed and the loop carries
                    // on, so a new engine is built below.
                    if (each.Value.IsAlive) return (IGetValidationMessages)each.Value.Target;
                    cache.Remove(each.Key);
                }
                else
                {
                    // Any other entry, live or dead, is dropped, so after a call the cache holds
                    // just the requested model's entry.
                    cache.Remove(each.Key);
                }
            }
            var value = MakeFreshEngine(model);
            cache[new WeakReference(model)] = new WeakReference(value);
            return value;
        }

        private static readonly Dictionary<WeakReference, WeakReference> cache;

        public static IGetValidationMessages MakeFreshEngine(ScenarioModel model)
        {
            var validators = FindsValidators.ForScenarioModel;
            return new ScenarioModelValidationEngine(model, validators);
        }
    }
}
