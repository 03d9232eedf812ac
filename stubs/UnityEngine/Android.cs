// Stand-in for Unity's Android bridge (engine not rebuilt): calls are logged; answers come from StandIn.AndroidAnswers.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        internal AndroidJavaObject(string className) { this.className = className; }

        static void Record(string method, object[] args)
        {
            string line = "AndroidCall: " + method + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")";
            StandIn.AndroidCalls.Add(line);
            StandIn.AddLog(line);
        }

        static T Answer<T>(string name)
        {
            if (StandIn.AndroidAnswers.TryGetValue(name, out var v)) return v is T t || v == null ? (T)v : (T)Convert.ChangeType(v, typeof(T));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return Answer<ReturnType>(methodName); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName); }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
