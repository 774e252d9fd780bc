// Stand-in for the Unity engine's bridge to Java: a class is found by name among the Android
// host's stand-ins in stubs/, and its members are called by reflection.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object target;
        internal Type type;

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        object Invoke(string methodName, object[] args) => type.GetMethod(methodName).Invoke(target, args);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = Type.GetType(className); }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return (T)(object)new AndroidJavaObject { target = value, type = value.GetType() };
        }
    }
}
