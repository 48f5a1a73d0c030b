namespace GaldaLor.Synergy.Core.ModelSupport.Serialization {
    /// <summary>
    /// Provides methods that may be used to adjust the serialization entry as deserialized
    /// (rather, immediately BEFORE being deserialized)
    /// </summary>
    public interface IAdjustSerializationEntries {
        /// <summary>
        /// Gets the current entry that has deserialized into its default state.
        /// </summary>
        Entry OriginalEntry { get; }

        /// <summary>
        /// Replaces the value that OriginalEntry has with the value specified.
        /// </summary>
        void ReplaceValueWith<T>(T newValue);

        /// <summary>
        /// Changes the property that the OriginalEntry references to the property specified.
        /// </summary>
        void ChangeTargetToProperty(string propertyName);

        /// <summary>
        /// Changes the OriginalEntry's target to the type specified. Also changes the property
        /// that's referenced to the property specified.
        /// </summary>
        void ChangeTargetToProperty(string propertyName, string baseClassName);
    }
}
