// Stand-in for uLink's Network.Instantiate on the creator's side: the creator prefab is cloned here and
// its NetworkView given a view ID and owner. Sending the proxy to the other peers is the transport's part.
using UnityEngine;

namespace uLink
{
	public static partial class Network
	{
		static int lastViewID;

		public static GameObject Instantiate(NetworkPlayer owner, GameObject proxyPrefab, GameObject ownerPrefab, GameObject creatorPrefab, Vector3 position, Quaternion rotation, int group, params object[] initialData)
		{
			GameObject go = Object.Instantiate(creatorPrefab, position, rotation);
			NetworkView view = go.GetComponent<NetworkView>();
			view.viewID = new NetworkViewID(++lastViewID);
			view.owner = owner;
			views[view.viewID.id] = view;
			go.SendMessage("uLink_OnNetworkInstantiate", new NetworkMessageInfo { sender = player, timestamp = time, networkView = view }, SendMessageOptions.DontRequireReceiver);
			return go;
		}
	}
}
