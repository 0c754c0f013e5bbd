/*
 * Copies objects by reflection. Clone tries ICloneable first, then a public parameterless Clone
 * method that returns a value, and finally object.MemberwiseClone, which makes a shallow copy.
 * ObjSetNewObj copies matching public properties from a source onto a target by name. It uses
 * FindProperty so that a property redeclared with new in a derived type wins over the base one.
 */
using System;
using System.Reflection;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 对象复制扩展方法
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Cached MethodInfo for the protected object.MemberwiseClone, which can only be reached
        /// through reflection with BindingFlags.NonPublic.
        /// </summary>
        private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// 复制对象：使用对象自身的Clone()，没有时逐字段复制
        /// </summary>
        public static T Clone<T>(this T source)
        {
            if (source == null)
            {
                return default(T);
            }
            if (source is ICloneable cloneable)
            {
                return (T)cloneable.Clone();
            }
            // Type.EmptyTypes limits the search to a parameterless Clone. The next check skips
            // generic and void Clone methods: an open generic method cannot be invoked, and a void
            // one returns no copy.
            MethodInfo clone = source.GetType().GetMethod("Clone", BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (clone != null && !clone.IsGenericMethod && clone.ReturnType != typeof(void))
            {
                // The result is cast to T, so a Clone that returns an unrelated type throws
                // InvalidCastException.
                return (T)clone.Invoke(source, null);
            }
            return (T)_memberwiseClone.Invoke(source, null);
        }

        /// <summary>
        /// 将源对象的同名可写属性值复制到当前对象
        /// </summary>
        public static void ObjSetNewObj(this object target, object source)
        {
            if (target == null || source == null)
            {
                return;
            }
            Type sourceType = source.GetType();
            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Read-only properties and indexers are skipped, since SetValue without index
                // arguments cannot set them.
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                PropertyInfo sourceProperty = FindProperty(sourceType, property.Name);
                // The source type must be assignable to the target type: an int source onto an
                // object target is copied, but an object source onto an int target is skipped.
                if (sourceProperty == null || !sourceProperty.CanRead || sourceProperty.GetIndexParameters().Length > 0
                    || !property.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    continue;
                }
                property.SetValue(target, sourceProperty.GetValue(source, null), null);
            }
        }

        /// <summary>
        /// 查找属性，子类用new隐藏的同名属性优先
        /// </summary>
        private static PropertyInfo FindProperty(Type type, string name)
        {
            // Walks from the most derived type upward with DeclaredOnly, so the first match is the
            // most derived declaration and hidden duplicates do not cause an
            // AmbiguousMatchException.
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }
    }
}
