/*
 * Deduplicates created values. Each call still runs the creation function, but when an equal value
 * was produced before, that earlier instance is returned instead, so callers share one object per
 * distinct value. Equality uses the output's Equals, with a linear search over all cached outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.CommonMath
{
    public class CachedCreator<TInput,TOutput>
    {
        public List<TOutput> CachedOutputs { get; private set; }
        public Func<TInput,TOutput> CreationMethod { get; private set; }
        public CachedCreator(Func<TInput,TOutput> creationMethod)
        {
            CreationMethod = creationMethod;
            CachedOutputs = new List<TOutput>();
        }
        public TOutput CreateOrReturn(TInput input)
        {
            TOutput proposedOutput = CreationMethod(input);
            int cachedIndex = CachedOutputs.FindIndex(existingOutput => existingOutput.Equals(proposedOutput));
            // A negative index means no equal output is cached yet, for reference and value types alike.
            if (cachedIndex < 0)
            {
                CachedOutputs.Add(proposedOutput);
                return proposedOutput;
            }
            return CachedOutputs[cachedIndex];
        }
    }
}
