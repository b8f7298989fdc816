// Stand-in for the Unity engine's platform services: UnityEngine.Analytics (Analytics.CustomEvent writes
// the event to standard error) and the Android Java bridge (AndroidJavaObject, AndroidJavaClass), which
// answers as a device on which no other app is installed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {

	public enum AnalyticsResult {
		Ok = 0, TooManyItems = 3, InvalidData = 6
	}

	public static class Analytics {
		/// <summary>Writes "Analytics.CustomEvent name {key=value, ...}" to standard error; at most 10 parameters, as Unity allows.</summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
			if (eventData != null && eventData.Count > 10) return AnalyticsResult.TooManyItems;
			string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Console.Error.WriteLine("Analytics.CustomEvent " + customEventName + " {" + data + "}");
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine {

	public class AndroidJavaException : Exception {
		public AndroidJavaException(string message) : base(message) { }
	}

	/// <summary>
	/// A Java object on the stand-in device. The device knows the few classes and calls the game makes:
	/// UnityPlayer.currentActivity, Activity.getPackageManager / startActivity,
	/// PackageManager.getLaunchIntentForPackage (null: no other app is installed), Intent.setAction /
	/// setData and Uri.parse. Any other class or call throws, as a missing Java class or method does.
	/// </summary>
	public class AndroidJavaObject : IDisposable {
		static readonly string[] knownClasses = {
			"com.unity3d.player.UnityPlayer", "android.app.Activity", "android.content.pm.PackageManager",
			"android.content.Intent", "android.net.Uri"
		};
		static AndroidJavaObject currentActivity;
		readonly string className;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) {
			if (Array.IndexOf(knownClasses, className) < 0)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args) { return Result<T>(Answer(false, methodName, args)); }
		public void Call(string methodName, params object[] args) { Answer(false, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Answer(true, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Answer(true, methodName, args); }
		public T GetStatic<T>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") {
				if (currentActivity == null) currentActivity = new AndroidJavaObject("android.app.Activity");
				return Result<T>(currentActivity);
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
		public void Dispose() { }

		static T Result<T>(object value) { return value == null ? default(T) : (T)value; }

		object Answer(bool isStatic, string methodName, object[] args) {
			string key = className + (isStatic ? "::" : ".") + methodName;
			switch (key) {
				case "android.app.Activity.getPackageManager":
					return new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					return null;
				case "android.content.Intent.setAction":
					values["action"] = Arg(args, 0);
					return this;
				case "android.content.Intent.setData":
					values["data"] = Arg(args, 0);
					return this;
				case "android.net.Uri::parse":
					AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
					uri.values["uri"] = Arg(args, 0);
					return uri;
				case "android.net.Uri.toString":
					return values.TryGetValue("uri", out object text) ? text : "";
				case "android.app.Activity.startActivity":
					Console.Error.WriteLine("startActivity: " + Arg(args, 0));
					return null;
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + key);
		}
		static object Arg(object[] args, int index) { return args != null && args.Length > index ? args[index] : null; }

		public override string ToString() {
			return className + (values.Count == 0 ? "" : " {" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "}");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
