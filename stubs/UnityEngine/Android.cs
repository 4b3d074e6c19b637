// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): a Java class name
// reaches the stand-in C# class of that full name in stubs/, whose members are called by name.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal Type type;
		internal object instance;

		public void Call(string methodName, params object[] args)
		{
			type.GetMethod(methodName).Invoke(instance, args);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			type = typeof(AndroidJavaObject).Assembly.GetType(className, true);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			object value = type.GetField(fieldName).GetValue(null);
			return (T)new AndroidJavaObject { type = value.GetType(), instance = value };
		}
	}
}
