// Stand-in for iOS StoreKit as the iOS Native plug-in serves it: there is no App Store here, so the
// store never loads and no transaction event fires.
using System;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

namespace SA.IOSNative.StoreKit
{
	public class PaymentManager : SA.Common.Pattern.Singleton<PaymentManager>
	{
		public bool IsStoreLoaded { get { return false; } }
		public static event Action<PurchaseResult> OnTransactionComplete = delegate { };
		public static event Action<string> OnTransactionStarted = delegate { };
	}

	public class StoreError
	{
		public int Code;
		public string Message;
	}

	public class PurchaseResult
	{
		public bool HasError, IsSucceeded;
		public StoreError Error;
		public string TransactionIdentifier, State;
		public int TransactionErrorCode;
	}
}
