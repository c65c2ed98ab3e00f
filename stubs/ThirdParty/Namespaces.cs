// Stand-ins for namespaces that the game imports and whose members it does not use:
// UniTask (Cysharp.Threading.Tasks), the network layer's generated messages (ServerPbNameSpace, ProtoDefine) and socket (USocket),
// Behavior Designer (BehaviorDesigner.Runtime.Tasks, imported by the battle's managers).
namespace Cysharp.Threading.Tasks { }
namespace ServerPbNameSpace { }
namespace ProtoDefine { }
namespace USocket { }
namespace BehaviorDesigner.Runtime.Tasks { }
