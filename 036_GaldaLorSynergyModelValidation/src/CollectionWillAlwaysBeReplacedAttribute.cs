/*
 * Marks a property, at most once per property, as a marker that carries no data.
 */
using System;

namespace GaldaLor.Synergy.Model.Validation
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class CollectionWillAlwaysBeReplacedAttribute : Attribute
	{
	}
}
