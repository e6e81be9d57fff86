using UnityEngine;

namespace uLobby
{
	public partial class InternalHelper
	{
		/// <summary>
		/// Creates the helper object that drives the lobby on the frame loop, unless one is there.
		/// </summary>
		internal static InternalHelper EnsureInstance()
		{
			if (InternalHelper.s_instance == null)
			{
				GameObject go = new GameObject("uLobby");
				Object.DontDestroyOnLoad(go);
				go.AddComponent<InternalHelper>();
			}
			return InternalHelper.s_instance;
		}
	}
}
