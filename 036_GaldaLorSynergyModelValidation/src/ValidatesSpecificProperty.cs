/*
 * Validates one named property of a part. The constructor builds the expression part =>
 * part.<PropertyName>, and the sealed Validate reads that value through the target collector and
 * passes it to ValidateProperty.
 */
using System;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation
{
	public abstract class ValidatesSpecificProperty<TModelPart, TProperty> : ValidatesSpecificType<TModelPart>, IValidateSpecificProperty
		where TModelPart : class
	{
		public abstract string PropertyName { get; }

		protected ValidatesSpecificProperty()
		{
			var parameter = Expression.Parameter( typeof( TModelPart ), "part" );
			// PropertyName is read during base construction, before the subclass constructor body
			// runs, so its override must not rely on subclass fields; a name that is not a
			// property of TModelPart makes Expression.Property throw ArgumentException.
			var memberAccess = Expression.Property( parameter, PropertyName );
			var lambda = Expression.Lambda<Func<TModelPart, TProperty>>( memberAccess, parameter );
			valueExpression = lambda;
		}

		protected readonly Expression<Func<TModelPart, TProperty>> valueExpression;


		protected abstract void ValidateProperty( TProperty value );


		protected TProperty GetOurPropertyFrom( TModelPart part )
		{
			// Going through the collector records this property as a target, so messages added
			// without explicit targets point at it.
			var result = GetValueAndAddTargets( part, valueExpression );
			return result;
		}

		protected sealed override void Validate( TModelPart part )
		{
			var value = GetOurPropertyFrom( part );
			ValidateProperty( value );
		}
	}
}
