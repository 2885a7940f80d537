/*
 * Builds LINQ predicate expressions by combining two lambdas into one whose body invokes the
 * second lambda with the first lambda's parameter. True and False serve as starting seeds when
 * folding many conditions with And or Or.
 */
using System.Linq.Expressions;

namespace Oblatia.Cloud.Functional;

public static class PredicateBuilder {
    public static Expression<Func<T, bool>> True<T>() => f => true;
    public static Expression<Func<T, bool>> False<T>() => f => false; 

    /// <summary>
    /// OrElse short-circuits, so expr2 is evaluated only when expr1 is false.
    /// </summary>
    public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2) {
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
 
        return Expression.Lambda<Func<T, bool>>(Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
    }
    
    public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2) {
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
 
        return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
    } 
}
