// Stand-ins for namespaces that the game imports and whose members it does not use:
// UniTask (Cysharp.Threading.Tasks), the network layer's generated messages (ServerPbNameSpace, ProtoDefine) and
// socket (USocket), the data-binding module (Module.DataBind, UI.Module.DataBind) and Csv.UI.
namespace Cysharp.Threading.Tasks { }
namespace ServerPbNameSpace { }
namespace ProtoDefine { }
namespace USocket { }
namespace Csv.UI { }
namespace Module.DataBind { }
namespace UI.Module.DataBind { }
