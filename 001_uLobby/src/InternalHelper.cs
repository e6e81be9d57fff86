/*
 * A Unity component that stores itself in a static field when it awakes and hands every frame's
 * Update to Lobby.HandleUpdateMessage.
 */
using uLink;
using UnityEngine;

namespace uLobby
{
	public partial class InternalHelper : MonoBehaviour
	{
		static InternalHelper s_instance;


		#region Setup

		/// <summary>
		/// A later Awake overwrites the stored instance, so the last component to awake is the one
		/// kept.
		/// </summary>
		private static void Instantiate(InternalHelper instance)
		{
			InternalHelper.s_instance = instance;
		}


		/// <summary>
		/// Awake instance
		/// </summary>
		protected void Awake()
		{
			InternalHelper.Instantiate(this);
		}


		protected void Update()
		{
			Lobby.HandleUpdateMessage();
		}

		/// <summary>
		/// Handling Application Quit
		/// </summary>
		protected void OnApplicationQuit()
		{
			InternalHelper.EnsureInstance();
		}
		#endregion
	}
}
