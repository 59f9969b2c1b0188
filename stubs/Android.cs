// Stand-in for the phone behind Unity's Java bridge (UnityEngine.AndroidJavaClass and
// AndroidJavaObject). A call or static field is answered from Answers, the table the host fills
// from its NAME=VALUE arguments; a call that returns an object gives a new object; "getID" (the
// time zone) is this machine's own zone unless given; a name with no answer throws, as a failed
// Java call does.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static Dictionary<string, string> Answers = new Dictionary<string, string>();

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>(fieldName);
		}

		protected static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject();
			string value;
			if (!Answers.TryGetValue(name, out value))
			{
				if (name != "getID")
					throw new Exception("java.lang.NoSuchMethodError: no answer for " + name);
				value = TimeZoneInfo.Local.Id;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>(methodName);
		}
	}
}
