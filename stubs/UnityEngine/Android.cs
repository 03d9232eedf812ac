// Stand-in for Unity's Android bridge (engine not rebuilt): calls are logged; answers come from StandIn.AndroidAnswers.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Only logs the call and records it in StandIn.AndroidCalls, whereas Unity invokes the
        /// Java method through JNI.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            string line = "AndroidCall: " + methodName + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")";
            StandIn.AndroidCalls.Add(line);
            StandIn.AddLog(line);
        }
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return StandIn.AndroidAnswers.TryGetValue(methodName, out var v) ? (ReturnType)v : default(ReturnType);
        }
        public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)(object)new AndroidJavaObject(); }
    }

    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) { } }
}
