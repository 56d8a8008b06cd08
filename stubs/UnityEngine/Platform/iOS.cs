// Stand-in for Unity's UnityEngine.iOS namespace (engine is absent): the game only imports it; one logged call keeps the namespace.
namespace UnityEngine.iOS
{
    public static class Device
    {
        public static bool RequestStoreReview() { System.Console.WriteLine("[ios] Device.RequestStoreReview()"); return false; }
    }
}
