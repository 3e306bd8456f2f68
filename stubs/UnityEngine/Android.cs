// Stand-in for Unity's bridge to the phone's Java classes (the phone is not rebuilt): each object
// records the calls made on it, so a run can read which intent was started on which activity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject>();

        public readonly string className;
        public readonly object[] args;
        public readonly List<(string method, object[] args)> calls = new List<(string method, object[] args)>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
        }

        /// <summary>Returns a new object named after the call, holding its arguments.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        /// <summary>A string field reads as its full name; an object field is the same object each time.</summary>
        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            if (typeof(T) == typeof(string))
                return (T)(object)field;
            if (!statics.TryGetValue(field, out var value))
                statics[field] = value = new AndroidJavaObject(field);
            return (T)(object)value;
        }

        public override string ToString()
        {
            return className + "(" + string.Join(", ", args) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
