// Stand-ins for namespaces that the game imports and whose members it does not use:
// UniTask (Cysharp.Threading.Tasks), the network layer's generated messages (ServerPbNameSpace, ProtoDefine) and socket (USocket).
namespace Cysharp.Threading.Tasks { }
namespace ServerPbNameSpace { }
namespace ProtoDefine { }
namespace USocket { }
