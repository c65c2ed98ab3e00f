using UnityEngine;

/// <summary>
/// 地图上的物体(出生点、塔、英雄、野怪),按名字存进AllBuildDataMag;其数据在自身的行为树变量中
/// </summary>
public class ObjectInformation : MonoBehaviour
{
}
