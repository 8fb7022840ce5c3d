using System;

namespace ALRIMEX.Web.Main
{
    public static class ObjectExtension
    {
        /// <summary>Runs the action on the object and hands the object on, so it can be set up inside an expression.</summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
