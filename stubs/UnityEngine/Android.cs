// Stand-in for the Unity engine: the Android Java bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJNI, AndroidJNIHelper, jvalue). There is no JVM: the "device" is AndroidDevice, a
// registry of Java methods that the host or a test fills; a call to anything not registered
// fails the way a missing Java class or method does.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    // Stand-in only: the Java side. A class exists once any method is registered under its name.
    public static class AndroidDevice
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, Dictionary<string, Func<object[], object>>> s_Classes =
            new Dictionary<string, Dictionary<string, Func<object[], object>>>();

        // body receives the call's arguments and returns the Java result (null for void).
        // "<init>" as methodName is the constructor used by new AndroidJavaObject(className, args).
        public static void Register(string className, string methodName, Func<object[], object> body)
        {
            lock (s_Lock)
            {
                Dictionary<string, Func<object[], object>> methods;
                if (!s_Classes.TryGetValue(className, out methods))
                {
                    methods = new Dictionary<string, Func<object[], object>>();
                    s_Classes[className] = methods;
                }
                methods[methodName] = body;
            }
        }

        public static void Clear()
        {
            lock (s_Lock)
            {
                s_Classes.Clear();
            }
        }

        internal static bool HasClass(string className)
        {
            lock (s_Lock)
            {
                return className != null && s_Classes.ContainsKey(className);
            }
        }

        internal static bool HasMethod(string className, string methodName)
        {
            return FindMethod(className, methodName) != null;
        }

        internal static object Invoke(string className, string methodName, object[] args)
        {
            Func<object[], object> body = FindMethod(className, methodName);
            if (body == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            return body(args ?? new object[0]);
        }

        private static Func<object[], object> FindMethod(string className, string methodName)
        {
            lock (s_Lock)
            {
                Dictionary<string, Func<object[], object>> methods;
                Func<object[], object> body;
                if (className != null && s_Classes.TryGetValue(className, out methods) && methods.TryGetValue(methodName, out body))
                    return body;
                return null;
            }
        }
    }

    // The raw JNI handles: small non-zero numbers, one per object, stable for the process.
    internal static class JavaHandles
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<object, IntPtr> s_ByObject = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<IntPtr, object> s_ByHandle = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<string, JavaClassRef> s_Classes = new Dictionary<string, JavaClassRef>();
        private static readonly Dictionary<(string, string), JavaMethodRef> s_Methods = new Dictionary<(string, string), JavaMethodRef>();
        private static long s_Next = 1;

        internal static IntPtr Of(object value)
        {
            if (value == null)
                return IntPtr.Zero;
            lock (s_Lock)
            {
                IntPtr handle;
                if (!s_ByObject.TryGetValue(value, out handle))
                {
                    handle = new IntPtr(s_Next++);
                    s_ByObject[value] = handle;
                    s_ByHandle[handle] = value;
                }
                return handle;
            }
        }

        internal static object Resolve(IntPtr handle)
        {
            lock (s_Lock)
            {
                object value;
                return s_ByHandle.TryGetValue(handle, out value) ? value : null;
            }
        }

        internal static JavaClassRef Class(string className)
        {
            lock (s_Lock)
            {
                JavaClassRef classRef;
                if (!s_Classes.TryGetValue(className, out classRef))
                {
                    classRef = new JavaClassRef(className);
                    s_Classes[className] = classRef;
                }
                return classRef;
            }
        }

        internal static JavaMethodRef Method(string className, string methodName)
        {
            lock (s_Lock)
            {
                JavaMethodRef methodRef;
                if (!s_Methods.TryGetValue((className, methodName), out methodRef))
                {
                    methodRef = new JavaMethodRef(className, methodName);
                    s_Methods[(className, methodName)] = methodRef;
                }
                return methodRef;
            }
        }
    }

    internal sealed class JavaClassRef
    {
        internal readonly string Name;

        internal JavaClassRef(string name)
        {
            Name = name;
        }
    }

    internal sealed class JavaMethodRef
    {
        internal readonly string ClassName;
        internal readonly string MethodName;

        internal JavaMethodRef(string className, string methodName)
        {
            ClassName = className;
            MethodName = methodName;
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private string m_ClassName;
        private object m_Payload;
        private bool m_IsNull;

        // Runs the registered "<init>" of the class, when there is one; its result is the Java object.
        public AndroidJavaObject(string className, params object[] args)
        {
            RequireClass(className);
            m_ClassName = className;
            if (AndroidDevice.HasMethod(className, "<init>"))
                m_Payload = AndroidDevice.Invoke(className, "<init>", args);
        }

        private protected AndroidJavaObject()
        {
        }

        // Stand-in only: a Java object of className carrying payload (null payload = Java null,
        // whose raw object pointer is zero). Calls on it go to className's registered methods.
        public static AndroidJavaObject Wrap(string className, object payload)
        {
            AndroidJavaObject result = new AndroidJavaObject();
            result.m_ClassName = className;
            result.m_Payload = payload;
            result.m_IsNull = payload == null;
            return result;
        }

        // Stand-in only: the Java class name and the .NET object standing for the Java object.
        public string ClassName
        {
            get { return m_ClassName; }
        }

        public object Payload
        {
            get { return m_Payload; }
        }

        private protected void SetClass(string className)
        {
            RequireClass(className);
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidDevice.Invoke(m_ClassName, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return ConvertResult<ReturnType>(AndroidDevice.Invoke(m_ClassName, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidDevice.Invoke(m_ClassName, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return ConvertResult<ReturnType>(AndroidDevice.Invoke(m_ClassName, methodName, args));
        }

        public IntPtr GetRawObject()
        {
            if (m_IsNull)
                return IntPtr.Zero;
            return JavaHandles.Of(m_Payload ?? this);
        }

        public IntPtr GetRawClass()
        {
            return JavaHandles.Of(JavaHandles.Class(m_ClassName));
        }

        // Handles stay valid for the process: nothing is released on the (absent) Java side.
        public void Dispose()
        {
        }

        private static void RequireClass(string className)
        {
            if (!AndroidDevice.HasClass(className))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        // null gives default; an AndroidJavaObject result is wrapped from any other object;
        // numbers, strings and bools are converted.
        private static ReturnType ConvertResult<ReturnType>(object result)
        {
            if (result == null)
                return default(ReturnType);
            if (result is ReturnType)
                return (ReturnType)result;
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
                return (ReturnType)(object)Wrap("java.lang.Object", result);
            return (ReturnType)Convert.ChangeType(result, typeof(ReturnType), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // Throws AndroidJavaException (ClassNotFoundException) when no method of the class is registered.
        public AndroidJavaClass(string className)
        {
            SetClass(className);
        }
    }

    // Unity's jvalue is a union; here the fields sit side by side, plus the original object.
#pragma warning disable CS8981 // Unity's lower-case name
    public struct jvalue
    {
        public bool z;
        public sbyte b;
        public char c;
        public short s;
        public int i;
        public long j;
        public float f;
        public double d;
        public IntPtr l;
        internal object obj;
    }
#pragma warning restore CS8981

    public static class AndroidJNI
    {
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
        {
            JavaClassRef classRef = JavaHandles.Resolve(clazz) as JavaClassRef;
            if (classRef == null || !AndroidDevice.HasMethod(classRef.Name, name))
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + name);
            return JavaHandles.Of(JavaHandles.Method(classRef.Name, name));
        }

        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            JavaMethodRef methodRef = JavaHandles.Resolve(methodID) as JavaMethodRef;
            if (obj == IntPtr.Zero)
                throw new AndroidJavaException("java.lang.NullPointerException");
            if (methodRef == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: invalid method id");
            object[] values = new object[args == null ? 0 : args.Length];
            for (int k = 0; k < values.Length; k++)
                values[k] = args[k].obj;
            AndroidDevice.Invoke(methodRef.ClassName, methodRef.MethodName, values);
        }
    }

    public static class AndroidJNIHelper
    {
        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            jvalue[] result = new jvalue[args == null ? 0 : args.Length];
            for (int k = 0; k < result.Length; k++)
            {
                object arg = args[k];
                result[k].obj = arg;
                if (arg is bool) result[k].z = (bool)arg;
                else if (arg is sbyte) result[k].b = (sbyte)arg;
                else if (arg is char) result[k].c = (char)arg;
                else if (arg is short) result[k].s = (short)arg;
                else if (arg is int) result[k].i = (int)arg;
                else if (arg is long) result[k].j = (long)arg;
                else if (arg is float) result[k].f = (float)arg;
                else if (arg is double) result[k].d = (double)arg;
                else if (arg is AndroidJavaObject) result[k].l = ((AndroidJavaObject)arg).GetRawObject();
                else result[k].l = JavaHandles.Of(arg);
            }
            return result;
        }

        // The object behind a raw handle (a wrapped Java object gives its payload), cast to ArrayType.
        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
        {
            object value = JavaHandles.Resolve(array);
            AndroidJavaObject wrapped = value as AndroidJavaObject;
            if (wrapped != null)
                value = wrapped.Payload;
            return (ArrayType)value;
        }
    }
}
