using System;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    /// <summary>
    /// Thrown when an object would be handed a model while it already belongs to another one.
    /// </summary>
    [Serializable]
    public class ModelPropagationException : Exception
    {
        public ModelPropagationException()
            : base("The object already belongs to a different model.")
        {
        }
    }
}
