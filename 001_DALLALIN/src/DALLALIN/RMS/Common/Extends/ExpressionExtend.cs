/*
 * Joins two predicate expressions into one lambda using AndAlso or OrElse. Binary rewrites both
 * bodies onto one new parameter through ParameterReplacer, so the result is a single expression
 * over one parameter and does not invoke the other lambda. OperatorCache keeps the merge delegates
 * so they are created once and reused.
 */
using System;
using System.Linq.Expressions;

namespace DALLALIN.RMS.Common.Extends
{
    public static class ExpressionExtend
    {
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first,
                                                    Expression<Func<T, bool>> second)
        {
            // The method-group delegate is created on first use and then kept in the static field.
            return first.Binary(second, OperatorCache.AndOperator ?? (OperatorCache.AndOperator = Expression.AndAlso));
        }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return first.Binary(second, OperatorCache.OrOperator ?? (OperatorCache.OrOperator = Expression.OrElse));
        }

        private static Expression<Func<T, bool>> Binary<T>(this Expression<Func<T, bool>> first,
                                                            Expression<Func<T, bool>> second, Func<Expression, Expression, BinaryExpression> merge)
        {
            // Each input lambda has its own parameter object. Leaving either one in the merged
            // body would reference a variable that the new lambda does not define.
            var parameter = Expression.Parameter(typeof(T));

            // Each replacer swaps only its own lambda's parameter, matched by reference.
            var pFirst = new ParameterReplacer(first.Parameters[0], parameter).Visit(first.Body);

            var pSecond = new ParameterReplacer(second.Parameters[0], parameter).Visit(second.Body);

            //组合调用merge方法，并返回最新的表达式
            return Expression.Lambda<Func<T, bool>>(merge(pFirst, pSecond), parameter);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly Expression _oldValue;
            private readonly Expression _newValue;

            public ParameterReplacer(Expression oldv, Expression newv)
            {
                _oldValue = oldv;
                _newValue = newv;
            }

            public override Expression Visit(Expression node)
            {
                // Matching is by reference identity, so parameters of nested lambdas are left
                // untouched.
                if (node == _oldValue)
                {
                    return _newValue;
                }
                
                return base.Visit(node);
            }
        }

        /// <summary>
        /// Not generic, so one pair of delegates serves every T.
        /// </summary>
        private static class OperatorCache
        {
            public static Func<Expression, Expression, BinaryExpression> AndOperator;
            public static Func<Expression, Expression, BinaryExpression> OrOperator;
        }
    }
}
