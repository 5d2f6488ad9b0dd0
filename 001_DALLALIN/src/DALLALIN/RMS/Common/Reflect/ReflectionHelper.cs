/*
 * Turns a MethodInfo into a delegate that takes and returns object, so a setter, a getter or a
 * one-string-argument method can be called many times without MethodInfo.Invoke. Each public
 * method looks up its private generic twin of the same name by reflection. It closes that twin
 * with MakeGenericMethod over the target type and the method's parameter or return type, read at
 * run time, and invokes it once. The twin binds the method with Delegate.CreateDelegate and wraps
 * it in a lambda that casts the object argument or boxes the result. The target type must match
 * the type whose instance method is bound, since that instance becomes the delegate's first
 * argument.
 */
using System;
using System.Reflection;
namespace DALLALIN.RMS.Common.Reflect
{
    /// <summary>
    /// 反射工具类
    /// </summary>
    public static class ReflectionHelper
    {
        #region 创建带参数的setter委托，通常用于属性的setter
        /// <summary>
        /// 创建带参数的setter委托，通常用于属性的setter 
        /// 如果创建的是静态方法的委托TTarget类型为静态类Object
        /// <para>委托目标必须是method所属类型 实例方法与静态方法都可以调用</para>
        /// </summary>
        /// <typeparam name="T">method所属的类型</typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Action<T, object> CreateDelegate<T>(MethodInfo method) where T : class
        {
            //检查方法参数为1为带参数方法
            return (Action<T, object>)typeof(ReflectionHelper)
                //获取当前反射类静态泛型方法
                .GetMethod("CreateDelegate", BindingFlags.Static | BindingFlags.NonPublic)
                //指定类型
                .MakeGenericMethod(typeof(T), method.GetParameters()[0].ParameterType)
                //调用 null静态方法 
                .Invoke(null, new object[] { method });
        }
        /// <summary>
        /// 创建带参数的setter委托，参数 TTarget, TValue
        /// </summary>
        /// <returns></returns>
        private static Action<TTarget, object> CreateDelegate<TTarget, TValue>(MethodInfo method)  where TTarget : class
        {
            // With no target object, Delegate.CreateDelegate makes an open-instance delegate: the
            // TTarget passed at call time becomes this, and TValue must equal the setter's
            // parameter type, or the call throws ArgumentException.
            Action<TTarget, TValue> func = (Action<TTarget, TValue>)Delegate.CreateDelegate(typeof(Action<TTarget, TValue>), method);
            // For value types the cast is an unbox, so the boxed value must be exactly TValue: for
            // an int setter a boxed 5 works, a boxed 5L throws InvalidCastException, and null
            // throws NullReferenceException.
            return new Action<TTarget, object>((b, p) => func(b, (TValue)p));
        }
        #endregion

        #region 创建带返回值的getter委托通常用于属性的getter
        /// <summary>
        /// 创建带返回值的getter委托通常用于属性的getter,委托目标必须是method所属类型 实例方法与静态方法都可以调用
        /// </summary>
        /// <typeparam name="TTarget">method所属的类型</typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Func<TTarget, object> CreateGetDelegate<TTarget>(MethodInfo method)  where TTarget : class
        {
            //待泛型类型的方法
            MethodInfo mi = typeof(ReflectionHelper).GetMethod("CreateGetDelegate", BindingFlags.Static | BindingFlags.NonPublic);
            // Invoke wraps any failure inside the private overload, such as a binding failure, in
            // a TargetInvocationException whose InnerException holds the real error, and that
            // wrapper is what reaches this catch.
            try
            {
                // The second generic argument is the getter's return type, e.g. get_Name of a
                // string Name property closes the twin as CreateGetDelegate<TTarget, string>.
                return (Func<TTarget, object>)mi.MakeGenericMethod(typeof(TTarget), method.ReturnType).Invoke(null, new object[] { method });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建带返回值的getter委托,供反射调用
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <returns></returns>
        private static Func<TTarget, object> CreateGetDelegate<TTarget, TResult>(MethodInfo method) where TTarget : class
        {
            // Open-instance binding again: the method must take no parameters and return exactly
            // TResult.
            Func<TTarget, TResult> func = (Func<TTarget, TResult>)Delegate.CreateDelegate(typeof(Func<TTarget, TResult>), method);
            // The typed result is boxed into object when TResult is a value type, so an int getter
            // returning 3 yields a boxed 3.
            return new Func<TTarget, object>(b => func(b));
        }
        #endregion

        #region 创建带参数与返回值的方法委托
        /// <summary>
        /// 创建带参数与返回值的方法委托
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        public static Func<TTarget, string, object> CreateMethodDelegate<TTarget>(MethodInfo method)  where TTarget : class
        {
            // BindingFlags.NonPublic leaves out this public method, so the name lookup matches
            // just the private three-type-parameter overload and is not ambiguous.
            MethodInfo mi = typeof(ReflectionHelper).GetMethod("CreateMethodDelegate", BindingFlags.Static | BindingFlags.NonPublic);
            try
            {
                // TParam is fixed to string, so the bound method must take exactly one string
                // parameter; e.g. object Find(string key) closes the twin as
                // CreateMethodDelegate<TTarget, string, object>.
                return (Func<TTarget, string, object>)mi.MakeGenericMethod(typeof(TTarget), typeof(string), method.ReturnType).Invoke(null, new object[] { method });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建带参数与返回值的方法委托,供反射调用
        /// </summary>
        /// <typeparam name="TTarget"></typeparam>
        /// <typeparam name="TParam"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="method"></param>
        /// <returns></returns>
        private static Func<TTarget, TParam, object> CreateMethodDelegate<TTarget, TParam, TResult>(MethodInfo method) where TTarget : class
        {
            Func<TTarget, TParam, TResult> func = (Func<TTarget, TParam, TResult>)Delegate.CreateDelegate(typeof(Func<TTarget, TParam, TResult>), method);
            // The string argument is passed through without a cast; only the result is boxed to
            // object.
            return new Func<TTarget, TParam, object>((b, p) => func(b, p));
        }
        #endregion
    }
} 
