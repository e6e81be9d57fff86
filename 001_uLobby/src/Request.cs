using System;
using System.Collections;
using UnityEngine;

namespace uLobby
{
	/// <summary>
	/// An asynchronous operation run as a Unity coroutine on its owner MonoBehaviour. It reports
	/// completion through the done, success and exception handlers.
	/// </summary>
	public class Request
	{
		public delegate void OnDoneHandler(Request request);
		public delegate void OnSuccessfulHandler(Request request);
		public delegate void OnExceptionHandler(Request request, Exception exception);

		/// <summary>
		/// Builds the IEnumerator that the coroutine steps through for a given argument.
		/// </summary>
		internal delegate IEnumerator EnumeratorFactory<T>(T arg);

		MonoBehaviour owner;
		Coroutine runningCoroutine;
		Exception lastException;
		bool doneFlag;

		OnDoneHandler doneHandler;
		OnSuccessfulHandler successHandler;
		OnExceptionHandler exceptionHandler;

		internal object userData;

		public Exception exception { get; }
		public bool isDone { get; }
		public bool isSuccessful { get; }

		public void Check() { }

		/// <summary>
		/// The constraint keeps the static type of the request, so typed subclasses pass through
		/// unchanged.
		/// </summary>
		internal static void RunRequest<TRequest>(TRequest request) where TRequest : Request { }
		internal void RaiseDoneIfNeeded() { }

		/// <summary>
		/// These hooks are virtual so that Request&lt;T&gt; can call callbacks typed to
		/// Request&lt;T&gt;.
		/// </summary>
		protected virtual void _RaiseDone() { }
		protected virtual void _RaiseSuccessful() { }

		internal void SetException(Exception exception) { }
		protected virtual void _RaiseException(Exception exception) { }
	}

	public class Request<T> : Request
	{
		/// <summary>
		/// These delegates hide the base ones, so handlers receive Request&lt;T&gt; and can read
		/// result without a cast.
		/// </summary>
		public new delegate void OnDoneHandler(Request<T> request);
		public new delegate void OnSuccessfulHandler(Request<T> request);
		public new delegate void OnExceptionHandler(Request<T> request, Exception exception);

		T resultValue;

		/// <summary>
		/// The typed callbacks are stored apart from the base-class handler fields.
		/// </summary>
		OnDoneHandler doneCallback;
		OnSuccessfulHandler successCallback;
		OnExceptionHandler exceptionCallback;

		public T result { get; }

		/// <summary>
		/// This only stores the value. It does not mark the request done or call any handler.
		/// </summary>
		internal void SetResult(T result) { resultValue = result; }

		protected override void _RaiseDone() { }
		protected override void _RaiseSuccessful() { }
		protected override void _RaiseException(Exception exception) { }
	}

	/// <summary>
	/// Identifies a resource by its type and id, with a string Key for lookups.
	/// </summary>
	public class ResourceID
	{
		Type _type;
		object _id;
		string _key;
		string _description;

		public string Key { get; }
	}
}
