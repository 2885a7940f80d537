/*
 * Fluent helpers that let any value be threaded through a chain of calls. Ref captures the current
 * value into a variable partway through a chain, On and Do run side effects and hand back the same
 * value, and Pipe replaces the value with a function's result so the chain continues on the new
 * value. Cast converts an object with a plain cast.
 */
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.AdminTools.Shared.Fluent
{
    public static class Extensions
    {
        /// <summary>
        /// Analog pass by ref
        /// </summary>
        public static T Ref<T>(this T self, out T res)
        {
            // For a struct, res and the returned value are separate copies, so changes made later
            // in the chain do not reach res.
            res = self;
            return self;
        }

        public static T On<T>(this T self, Func<T, bool> condition, Action<T> action)
        {
            // The predicate is evaluated on the value itself, and the same value is returned
            // whether or not the action ran, so the chain continues either way.
            if (condition(self))
                self.Do(action);
            return self;
        }

        public static T On<T>(this T self, bool condition, Action<T> action)
        {
            if (condition)
                self.Do(action);
            return self;
        }

        public static T Do<T>(this T self, Action<T> action)
        {
            action(self);
            return self;
        }

        /// <summary>
        /// The extra arguments are passed through to the action, which lets a static lambda work
        /// without capturing locals.
        /// </summary>
        public static T Do<T, T1>(this T self, Action<T, T1> action, T1 arg1)
        {
            action(self, arg1);
            return self;
        }

        public static T Do<T, T1, T2>(this T self, Action<T, T1, T2> action, T1 arg1, T2 arg2)
        {
            action(self, arg1, arg2);
            return self;
        }

        public static T Do<T, T1, T2, T3>(this T self, Action<T, T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
        {
            action(self, arg1, arg2, arg3);
            return self;
        }

        public static T Do<T, T1, T2, T3, T4>(this T self, Action<T, T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            action(self, arg1, arg2, arg3, arg4);
            return self;
        }

        /// <summary>
        /// Unlike Do, Pipe returns the function's result; for example, 5.Pipe(x =&gt; x * 2) yields
        /// 10, not 5.
        /// </summary>
        public static TResult Pipe<T, TResult>(this T self, Func<T, TResult> func) => func(self);
        public static TResult Pipe<T, T1, TResult>(this T self, Func<T, T1, TResult> func, T1 arg1) => func(self, arg1);
        public static TResult Pipe<T, T1, T2, TResult>(this T self, Func<T, T1, T2, TResult> func, T1 arg1, T2 arg2) => func(self, arg1, arg2);
        public static TResult Pipe<T, T1, T2, T3, TResult>(this T self, Func<T, T1, T2, T3, TResult> func, T1 arg1, T2 arg2, T3 arg3) => func(self, arg1, arg2, arg3);
        public static TResult Pipe<T, T1, T2, T3, T4, TResult>(this T self, Func<T, T1, T2, T3, T4, TResult> func, T1 arg1, T2 arg2, T3 arg3, T4 arg4) => func(self, arg1, arg2, arg3, arg4);

        /// <summary>
        /// Casts without a null check, so the compiler stops warning about possible null
        /// </summary>
        public static T Cast<T>(this object? self) => (T)self!;
    }
}
