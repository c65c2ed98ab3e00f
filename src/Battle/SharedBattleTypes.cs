using BehaviorDesigner.Runtime;

/// <summary>行为树变量: 阵营</summary>
[System.Serializable]
public class SharedCamp : SharedVariable<Camp> { }

/// <summary>行为树变量: 分路</summary>
[System.Serializable]
public class SharedProfessional : SharedVariable<Professional> { }

/// <summary>行为树变量: 单位种类</summary>
[System.Serializable]
public class SharedIsCreeps : SharedVariable<IsCreeps> { }
