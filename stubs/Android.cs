// Stand-in for the Android player's Java bridge (AndroidJavaObject, AndroidJavaClass): there is no
// Java here. Each construction, call and static read writes a line to the host log; a call answers
// its type's default unless a test set an answer with Host.Answer.
using System.Linq;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly string className;

		public AndroidJavaObject (string className, params object[] args) : this (className, "AndroidJavaObject", args) {
		}

		internal AndroidJavaObject (string className, string kind, object[] args) {
			this.className = className;
			if (kind != null)
				Host.Log.Add (kind + " " + className + (args == null ? "" : "(" + Join (args) + ")"));
		}

		public override string ToString () {
			return className;
		}

		static string Join (object[] args) {
			return string.Join (", ", (args ?? new object[0]).Select (a => a == null ? "null" : a.ToString ()));
		}

		T Answer<T> (string member, object[] args, string line) {
			Host.Log.Add (className + "." + line);
			System.Func<object[], object> answer;
			if (Host.answers.TryGetValue (className + "." + member, out answer))
				return (T)answer (args);
			if (typeof(T) == typeof(AndroidJavaObject) && args == null)
				return (T)(object)new AndroidJavaObject (className + "." + member, null, null);
			return default(T);
		}

		public void Call (string methodName, params object[] args) {
			Answer<object> (methodName, args, methodName + "(" + Join (args) + ")");
		}

		public T Call<T> (string methodName, params object[] args) {
			return Answer<T> (methodName, args, methodName + "(" + Join (args) + ")");
		}

		public void CallStatic (string methodName, params object[] args) {
			Call (methodName, args);
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			return Call<T> (methodName, args);
		}

		/// <summary>An object-typed read that has no answer returns a stand-in object.</summary>
		public T GetStatic<T> (string fieldName) {
			return Answer<T> (fieldName, null, fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className, "AndroidJavaClass", null) {
		}
	}
}
