/*
 * Small functional helpers over delegates and sequences: they compose functions, pass a value into
 * a function, lazily map and flatten sequences, visit a sequence eagerly, and fold a sequence into
 * one value.
 */
using System;
using System.Collections.Generic;

namespace Oblatia.Cloud.Functional
{
    public static class Extensions
    {
        /// <summary>
        /// Applies fun2 first and then fun1. With fun1 = x =&gt; x * 2 and fun2 = x =&gt; x + 1,
        /// the composed function turns 3 into 8.
        /// </summary>
        public static Func<T, TRes2> Compose<T, TRes1, TRes2>(this Func<TRes1, TRes2> fun1, Func<T, TRes1> fun2) =>
            t => fun1(fun2(t));
        public static TOut Map<TIn, TOut>(this TIn @in, Func<TIn, TOut> mapper) => mapper(@in);

        /// <summary>
        /// Deferred: nothing is read until the result is enumerated, and the inner sequences are
        /// walked in order.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<IEnumerable<T>> enumerable)
        {
            foreach (var e in enumerable)
            foreach (var o in e)
                yield return o;
        }
        
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> handler)
        {
            foreach (var t in enumerable) 
                handler(t);
        }

        /// <summary>
        /// Deferred like Flatten, so mapper runs again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<TOut> Map<TIn, TOut>(this IEnumerable<TIn> enumerable, Func<TIn, TOut> mapper)
        {
            foreach (var t in enumerable) 
                yield return mapper(t);
        }
        
        /// <summary>
        /// Starts from default(T) and passes the element first and the accumulator second. An empty
        /// sequence returns default(T), which is null for reference types.
        /// </summary>
        public static T Reduce<T>(this IEnumerable<T> enumerable, Func<T, T, T> reducer)
        {
            var acc = default(T);
            foreach (var elem in enumerable)
                acc = reducer(elem, acc);
            return acc;
        }
        
        public static TResult Reduce<T, TResult>(this IEnumerable<T> enumerable, Func<T, TResult, TResult> reducer, TResult init = default)
        {
            // Only a reference-type or nullable init can fail this check, so leaving init out
            // throws for those types but never for plain value types.
            if(init == null) throw new Exception("Init should be not null");
            var acc = init;
            foreach (var elem in enumerable) 
                acc = reducer(elem, acc);
            
            return acc;
        }
    }
}
