// Stand-in for Unity's Java bridge and the game's Android activity behind it. Ads, analytics,
// share, rate, "more games" and the offer wall are not rebuilt: each call is written as one line to
// standard error and does nothing else. Billing answers unpaid: a purchase request is answered
// with the game's own failure callback, sent to the GameController object as the Java side would
// with UnitySendMessage. Only a test's own call to AnswerPurchasesPaid makes it answer paid.
using System;
using UnityEngine;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static bool sPaid;

		/// <summary>For tests only: make billing answer paid (true) or unpaid (false).</summary>
		public static void AnswerPurchasesPaid(bool paid) { sPaid = paid; }

		readonly string mClassName;
		public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			Engine.Log.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "requestPurchaseItem")
			{
				bool paid = sPaid;
				string item = "" + args[0];
				Engine.Post(() => UnitySendMessage("GameController", paid ? "PurchaseFinished" : "BillingNotSupported", paid ? item : ""));
			}
		}
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}
		public T GetStatic<T>(string fieldName)
		{
			if (mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("currentActivity");
			throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
		}
		static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(methodName, message);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
