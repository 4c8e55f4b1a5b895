// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): not Java; it records the
// intent the game builds and prints the activity call, so a run shows what would reach the share sheet.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static AndroidJavaObject lastStartedIntent;

		public string className;
		// An intent's state, or a parsed Uri's string.
		public string action, type, uri;
		public Dictionary<string, object> extras = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string method, params object[] args)
		{
			if (method != "startActivity") return;
			lastStartedIntent = (AndroidJavaObject)args[0];
			Debug.Log("[Android] " + className + ".startActivity(" + lastStartedIntent + ")");
		}

		// Intent builders record their argument and return the intent.
		public T Call<T>(string method, params object[] args)
		{
			if (method == "setAction") action = (string)args[0];
			else if (method == "setType") type = (string)args[0];
			else if (method == "putExtra") extras[(string)args[0]] = args[1];
			return this is T r ? r : default(T);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			object r = method == "parse" ? new AndroidJavaObject("android.net.Uri") { uri = (string)args[0] } : null;
			return r is T t ? t : default(T);
		}

		// Intent constants (ACTION_SEND is "android.intent.action.SEND") and UnityPlayer.currentActivity.
		public T GetStatic<T>(string field)
		{
			object r = field == "currentActivity" ? new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity")
				: field.StartsWith("ACTION_") ? "android.intent.action." + field.Substring(7)
				: field.StartsWith("EXTRA_") ? "android.intent.extra." + field.Substring(6) : (object)null;
			return r is T t ? t : default(T);
		}

		public override string ToString()
		{
			return uri ?? "Intent { act=" + action + " type=" + type + " extras={"
				+ string.Join(", ", extras.Select(e => e.Key + "=" + e.Value)) + "} }";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
