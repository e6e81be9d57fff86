// Stand-ins for the outside services the game talks to: analytics, the device/store plugin and the
// Facebook and Twitter sharing plugins. None of them is rebuilt; each answers as unavailable or unpaid.
using UnityEngine;

public class Analytics : MonoBehaviour
{
}

public class Etcetera : MonoBehaviour
{
}

public class FacebookPlugin : MonoBehaviour
{
}

public class TwitterPlugin : MonoBehaviour
{
}
