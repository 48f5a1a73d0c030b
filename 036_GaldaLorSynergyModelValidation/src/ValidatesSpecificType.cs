/*
 * Narrows Validates to one model type: Target reports TModelPart, the untyped Validate casts the
 * part and forwards to the typed overload, and CurrentPart plus the helper overloads use the part
 * under validation as their source. A part of another type makes the cast throw
 * InvalidCastException, which GetMessages reports as Fatal.
 */
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation
{
	public abstract class ValidatesSpecificType<TModelPart> : Validates 
		where TModelPart : class
	{
		public override System.Type Target
		{
			get { return typeof(TModelPart); }
		}

		protected sealed override void Validate( object part )
		{
			Validate( ( TModelPart )part );
		}

		protected abstract void Validate( TModelPart part );


		protected TModelPart CurrentPart
		{
			get { return (TModelPart) CurrentObject; }
		}

		protected TReturn GetValueAndAddTargets<TReturn>( System.Linq.Expressions.Expression<System.Func<TModelPart, TReturn>> expr )
		{
			return GetValueAndAddTargets( CurrentPart, expr );
		}

		protected TReturn FetchOrDebug<TReturn>( System.Linq.Expressions.Expression<System.Func<TModelPart, TReturn>> expr )
		{
			return FetchOrDebug( CurrentPart, expr );
		}
	}
}
