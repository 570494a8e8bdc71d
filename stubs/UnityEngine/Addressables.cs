// Stand-in for Unity's Addressables: each key loads one blank placeholder asset, the same object every time; assets are not live scene objects.
namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly Dictionary<object, Object> assets = new();

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object, new()
        {
            if (!assets.TryGetValue(key, out var asset))
            {
                assets[key] = asset = new T { name = Path.GetFileNameWithoutExtension(key.ToString()) };
                GameObject.liveObjects.Remove(asset as GameObject);
            }
            return new AsyncOperationHandle<T> { Result = (T)asset };
        }
    }

    public struct AsyncOperationHandle<T>
    {
        public T Result;

        public T WaitForCompletion() => Result;
    }
}
