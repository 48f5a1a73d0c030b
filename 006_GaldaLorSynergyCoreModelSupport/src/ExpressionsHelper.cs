/*
 * Compiles a delegate that reads a named property of TPart, so later reads run as a direct call;
 * building throws ArgumentException when the property is missing or its type cannot be returned as
 * TProperty without conversion, and each call compiles anew.
 */
using System;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public static class ExpressionsHelper
    {

        public static Func<TPart, TProperty> BuildValueGetter<TPart, TProperty>(string propertyName)
        {
            ParameterExpression pi = Expression.Parameter(typeof(TPart), "part");
            MemberExpression member = Expression.Property(pi, propertyName);
            Expression<Func<TPart, TProperty>> lambda = 
                Expression.Lambda<Func<TPart, TProperty>>(member, new ParameterExpression[] { pi });
            return lambda.Compile();
        }

    }

}
