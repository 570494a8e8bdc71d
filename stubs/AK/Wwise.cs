// Stand-in for the Wwise sound engine (AK.Wwise): posting an event plays nothing.
namespace AK.Wwise
{
    public class Event
    {
        public void Post(UnityEngine.GameObject gameObject) { }
    }
}
