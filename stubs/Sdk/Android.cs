// Stand-in for Unity's Android Java bridge (AndroidJavaClass / AndroidJavaObject): there is no Java
// here, so the objects keep the calls made on them, and startActivity records the intent it was
// given (the share chooser) instead of opening it. As in Unity, there is no Java off Android.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        /// <summary>Every activity the game started, newest last.</summary>
        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();

        public readonly string ClassName;
        public readonly object[] Arguments;
        public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android) throw new System.Exception("Java classes exist only on Android: " + className);
            ClassName = className; Arguments = args;
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
            {
                StartedActivities.Add(intent);
                Engine.Report("[android] startActivity " + intent);
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // A java.io.File answers whether it is there; a file Uri gives its file's path.
            if (methodName == "exists") return (T)(object)System.IO.File.Exists((string)Arguments[0]);
            if (methodName == "getPath") return (T)(object)((AndroidJavaObject)Arguments[0]).Arguments[0];
            return this is T self ? self : default(T);
        }

        /// <summary>A static member reads as its qualified name, e.g. "android.content.Intent.ACTION_SEND".</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)(ClassName + "." + fieldName);
            return (T)(object)new AndroidJavaObject(ClassName + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(ClassName + "." + methodName, args);
        }

        public override string ToString()
        {
            var text = ClassName + Join(Arguments);
            foreach (var c in Calls) text += "." + c.Key + Join(c.Value);
            return text;
        }

        static string Join(object[] args)
        {
            var parts = new List<string>();
            foreach (var a in args) parts.Add(a is string s ? "\"" + s + "\"" : "" + a);
            return "(" + string.Join(", ", parts) + ")";
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
