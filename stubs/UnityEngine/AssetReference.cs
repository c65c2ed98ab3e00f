// Stand-in for Addressables' AssetReference: a serialized reference to an asset by its address.
using System;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        public string m_AssetGUID;
        public AssetReference() { }
        public AssetReference(string guid) { m_AssetGUID = guid; }
        public virtual object RuntimeKey { get { return m_AssetGUID; } }
    }
}
