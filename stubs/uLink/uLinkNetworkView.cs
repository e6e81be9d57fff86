// Stand-in for the uLink Unity component that puts a NetworkView on a GameObject.
public class uLinkNetworkView : uLink.NetworkView
{
}
