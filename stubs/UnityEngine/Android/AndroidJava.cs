// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable). There is no Java VM: a Java class name maps to a C# stand-in class
// (JavaSide.cs), and Call/CallStatic/GetStatic reach its public members of that name by reflection.
// Every Call/CallStatic is logged in AndroidSettings.Log ("<method> <args>") and to stderr.
// A missing method throws, as a missing Java method does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        internal static readonly Dictionary<string, Type> Classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(JavaUnityPlayer) },
            { "java.util.Locale", typeof(JavaLocale) },
            { "java.lang.String", typeof(JavaString) },
            { "android.widget.Toast", typeof(JavaToast) },
        };

        internal readonly Type type;
        internal readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            type = instance.GetType();
        }

        internal AndroidJavaObject(string className, bool isClass)
        {
            type = Find(className);
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Find(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        // Releases the JNI reference on a device; no Java VM here, so nothing to free.
        public void Dispose() { }

        static Type Find(string className)
        {
            Type t;
            // An unknown class throws a plain Exception carrying the Java message, unlike Unity,
            // which throws AndroidJavaException, so a catch of AndroidJavaException does not see
            // it here; the same holds for the NoSuchFieldError and NoSuchMethodError throws below.
            if (!Classes.TryGetValue(className.Replace('/', '.'), out t))
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(instance, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(instance, methodName, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(null, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return Convert<FieldType>(f.GetValue(null));
        }

        object Invoke(object target, string methodName, object[] args)
        {
            args = args ?? new object[0];
            AndroidSettings.Record(methodName + (args.Length > 0 ? " " + string.Join(" ", args.Select(Describe)) : ""));
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + methodName);
            return Run(m, target, Unwrap(args));
        }

        // Reflection calls, with the called code's own exception passed on unwrapped.
        internal static object Run(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static object[] Unwrap(object[] args)
        {
            return (args ?? new object[0]).Select(a => a is AndroidJavaObject o && !(a is AndroidJavaClass) ? o.instance : a).ToArray();
        }

        static string Describe(object a)
        {
            if (a is AndroidJavaObject o) return o.instance != null ? o.instance.ToString() : o.type.Name;
            if (a is AndroidJavaProxy p) return p.GetType().Name;
            if (a is AndroidJavaRunnable) return "Runnable";
            return a == null ? "null" : a.ToString();
        }

        static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value));
            if (typeof(T) == typeof(string)) return (T)(object)value.ToString();
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    // A C# object implementing a Java interface: Java's calls arrive through Invoke, which calls the
    // subclass's public method of that name with those arguments.
    public class AndroidJavaProxy
    {
        readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            javaInterfaceName = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("No such proxy method: " + javaInterfaceName + "." + methodName);
            object result = AndroidJavaObject.Run(m, this, args);
            return result == null || m.ReturnType == typeof(void) ? null : result as AndroidJavaObject ?? new AndroidJavaObject(result);
        }
    }
}
