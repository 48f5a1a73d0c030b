namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// Defines a general contract for JSON field converters.
    /// </summary>
    /// <typeparam name=" TField ">The application's field type</typeparam>
    /// <typeparam name=" TJsonCompatibleField">The target JSON compatible type</typeparam>
    /// <remarks>
    /// <para>
    /// Implementations of this contract define the translations between two-way serialization, e.g., ensuring the proper formatting of textual date time values.
    /// </para>
    /// </remarks>
    public interface IJsonFieldConverter<TField, TJsonCompatibleField>
    {
        /// <summary>
        /// Provides conversion from the application's representation to the framework's expectation.
        /// </summary>
        /// <param name="value">The application's value scheduled for storage in JSON.</param>
        /// <param name="settings">The settings leading to this call. Allows the converter to behave differently if it must</param>
        /// <returns>The JSON-compatible value to be stored.</returns>
        TJsonCompatibleField ConvertFieldForJson(TField value, IJsonPopulationSettings settings);

        /// <summary>
        /// Provides conversion from the framework's representation to the application's expectation.
        /// </summary>
        /// <param name="json">The retrieved JSON value.</param>
        /// <param name="settings">The settings leading to this call. Allows the converter to behave differently if it must</param>
        /// <returns>The application's expected field value</returns>
        TField ConvertJsonForField(TJsonCompatibleField json, IJsonPopulationSettings settings);
    }
}
