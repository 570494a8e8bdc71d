// Stand-in for Unity's networking (UnityEngine.Networking): one process is the server while active is set.
namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active;

        public static void Spawn(GameObject obj) { }

        public static void Destroy(GameObject obj) => Object.Destroy(obj);
    }
}
