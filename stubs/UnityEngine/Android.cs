// Part of the stand-in for the Unity engine (not rebuilt). AndroidJavaClass/AndroidJavaObject stand in for the Android
// device: every call is written to the console and does nothing else; generic results are default(T), except that a
// Java object asked for is another logging stand-in, so that calls on it are logged too. A payment order ("order" on
// the current activity) is answered by the stand-in for the phone's billing, which always answers unpaid.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Log("new", args); }
        AndroidJavaObject(string name, bool quiet) { className = name; }

        void Log(string what, object[] args)
        {
            Debug.Log("[Android stand-in] " + className + "." + what + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
        static T Result<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, true);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (methodName == "order") AnswerOrderUnpaid();
        }

        // Stands in for the phone's billing and always answers unpaid: as the Java side does with
        // UnityPlayer.UnitySendMessage, "Failed" goes to ResponseOrder on the object that holds Manager_SDK.
        static void AnswerOrderUnpaid()
        {
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                foreach (Component c in go.GetComponents<Component>())
                    if (c.GetType().Name == "Manager_SDK") { go.SendMessage("ResponseOrder", "Failed"); return; }
        }
        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        public T GetStatic<T>(string fieldName) { Log("get " + fieldName, null); return Result<T>(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
