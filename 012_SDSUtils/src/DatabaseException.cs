/*
 * The exception SynergyDataManager's catalogue lookups catch as a failed lookup in the product
 * data; each catch turns it into a null result (and, for single-model lookups, the "not supported"
 * message).
 */
using System;

namespace SDS_Utils
{
    public class DatabaseException : Exception
    {
    }
}
