/*
 * Tracks a coroutine-based operation running on a MonoBehaviour and reports its outcome through
 * events: success, exception and done. RunRequest builds the coroutine from the factory held in
 * userData and wraps it in Run, which steps it, catches the first exception and then signals
 * completion. The doneFlag guard lets each request finish only once, and Request<T> adds a result
 * value plus typed events that fire after the base ones.
 */
using System;
using System.Collections;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace uLobby
{
	public class Request
	{
		public delegate void OnDoneHandler(Request request);
		public delegate void OnSuccessfulHandler(Request request);
		public delegate void OnExceptionHandler(Request request, Exception exception);

		internal delegate IEnumerator EnumeratorFactory<T>(T arg);

		MonoBehaviour owner;
		Coroutine runningCoroutine;
		Exception lastException;
		bool doneFlag;

		OnDoneHandler doneHandler;
		OnSuccessfulHandler successHandler;
		OnExceptionHandler exceptionHandler;

		internal object userData;

		internal Request(MonoBehaviour owner) { this.owner = owner; }

		public event OnDoneHandler OnDone { add { doneHandler += value; } remove { doneHandler -= value; } }
		public event OnSuccessfulHandler OnSuccessful { add { successHandler += value; } remove { successHandler -= value; } }
		public event OnExceptionHandler OnException { add { exceptionHandler += value; } remove { exceptionHandler -= value; } }

		public Exception exception { get { return lastException; } }
		public bool isDone { get { return doneFlag; } }
		public bool isSuccessful { get { return doneFlag && lastException == null; } }

		public void Check()
		{
			// Rethrows the stored exception to the caller and does nothing if there is none.
			if (lastException != null)
				throw lastException;
		}

		/// <summary>
		/// The constraint keeps the static type of the request, so typed subclasses pass through
		/// unchanged.
		/// </summary>
		// userData holds the EnumeratorFactory&lt;TRequest&gt; that builds the request's coroutine.
		internal static void RunRequest<TRequest>(TRequest request) where TRequest : Request
		{
			// userData must already hold an EnumeratorFactory of exactly TRequest, or the cast
			// throws.
			request.runningCoroutine = request.owner.StartCoroutine(request.Run(((EnumeratorFactory<TRequest>)request.userData)(request)));
		}

		IEnumerator Run(IEnumerator routine)
		{
			while (true)
			{
				try
				{
					// Only MoveNext sits inside the try, because C# forbids yield return inside a
					// try that has a catch.
					if (!routine.MoveNext())
						break;
				}
				catch (Exception e)
				{
					SetException(e);
					// SetException already raised done, so the coroutine stops without reaching
					// RaiseDoneIfNeeded.
					yield break;
				}
				yield return routine.Current;
			}
			RaiseDoneIfNeeded();
		}

		internal void RaiseDoneIfNeeded()
		{
			if (doneFlag)
				return;
			doneFlag = true;
			// OnSuccessful fires before OnDone, and only when no exception was stored.
			if (lastException == null)
				_RaiseSuccessful();
			_RaiseDone();
		}

		protected virtual void _RaiseDone() { if (doneHandler != null) doneHandler(this); }
		protected virtual void _RaiseSuccessful() { if (successHandler != null) successHandler(this); }

		internal void SetException(Exception exception)
		{
			lastException = exception;
			// OnException fires before OnDone.
			_RaiseException(exception);
			RaiseDoneIfNeeded();
		}
		protected virtual void _RaiseException(Exception exception) { if (exceptionHandler != null) exceptionHandler(this, exception); }
	}

	public class Request<T> : Request
	{
		public new delegate void OnDoneHandler(Request<T> request);
		public new delegate void OnSuccessfulHandler(Request<T> request);
		public new delegate void OnExceptionHandler(Request<T> request, Exception exception);

		T resultValue;

		OnDoneHandler doneCallback;
		OnSuccessfulHandler successCallback;
		OnExceptionHandler exceptionCallback;

		internal Request(MonoBehaviour owner) : base(owner) { }

		public T result { get { return resultValue; } }

		/// <summary>
		/// Storing a result raises no event; completion still comes from the coroutine ending.
		/// </summary>
		internal void SetResult(T result) { resultValue = result; }

		/// <summary>
		/// Each override runs the base handlers first, so untyped subscribers are called before
		/// typed ones.
		/// </summary>
		protected override void _RaiseDone() { base._RaiseDone(); if (doneCallback != null) doneCallback(this); }
		protected override void _RaiseSuccessful() { base._RaiseSuccessful(); if (successCallback != null) successCallback(this); }
		protected override void _RaiseException(Exception exception) { base._RaiseException(exception); if (exceptionCallback != null) exceptionCallback(this, exception); }
	}

	public class ResourceID
	{
		Type _type;
		object _id;
		string _key;
		string _description;

		public string Key { get; }
	}
}
