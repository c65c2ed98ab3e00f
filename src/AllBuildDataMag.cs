using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
// 存储建筑的数据
public  class AllBuildDataMag : BaseMonoInstance<AllBuildDataMag>
{

    private Dictionary<string, ObjectInformation> keyValuePairs = new Dictionary<string, ObjectInformation>();
    private Dictionary<string, ObjectInformation> keyValuePairsRed = new Dictionary<string, ObjectInformation>();
    public  List<SharedVariable> blueSharedVariables=new List<SharedVariable>();
    public  List<SharedVariable> RedSharedVariables=new List<SharedVariable>();

    public  List<Vector3> TheVector3=new List<Vector3>();


    public  List<Transform> TheTransformsblue = new List<Transform>();
    public  List<Transform> TheTransformsred = new List<Transform>();


    public  ObjectInformation GetTableConfg(string key)
    {
        return keyValuePairs[key];
    }

    public  ObjectInformation GetTableConfgForRed(string key)
    {
        return keyValuePairsRed[key];
    }

    
    public  Dictionary<string, ObjectInformation> Add
    {
        set
        {
            keyValuePairs = value;
        }
    }

    public  Dictionary<string, ObjectInformation> AddForRed
    {
        set
        {
            keyValuePairsRed = value;
        }
    }


    public void DIctioary(Dictionary<string, ObjectInformation> A, Dictionary<string, ObjectInformation> B)
    {
        keyValuePairs = A;
        keyValuePairsRed = B;
    }
    /// <summary>
    /// 蓝防守点
    /// </summary>
    public  Vector3 DiViewThisblue(string FindWithName)
    {
        return keyValuePairsRed[FindWithName].transform.position;
    }

    /// <summary>
    /// 红防守点
    /// </summary>
    public  Vector3 DiViewThisEs(string FindWithName)
    {

        return keyValuePairs[FindWithName].transform.position;
    }

    public Transform GetTransByName(string FindWithName)
    {
        return keyValuePairs[FindWithName].transform;
    }

    public  void AddTransformForB(Transform transform)
    {
        TheTransformsblue.Add(transform);
    }

        public  Transform GetTheTransformsBfoe(int index)
    {
        Transform transform;
        if (TheTransformsblue.Count > index - 1)
        {
            transform = TheTransformsblue[0];
            TheTransformsblue.Remove(transform);
            return transform;
        }
        else
        {

            return null;

        }
    }
    public  void RemoveBlueForB(Transform transform)
    {
        TheTransformsblue.Remove(transform);
    }

    public  void AddTransformForR(Transform transform)
    {
        TheTransformsred.Add(transform);
    }

    public  Transform GetTheTransformsSecond(int index)
    {
        Transform transform;
        if (TheTransformsred.Count > index - 1)
        {
            transform = TheTransformsred[0];
            TheTransformsred.Remove(transform);
            return transform;
        }
        else
        {
            return null;
        }
    }
    public  void RemoveRedForB(Transform transform)
    {
        TheTransformsred.Remove(transform);
    }
    public  void Clear()
    {
        TheTransformsblue.Clear();
        TheTransformsred.Clear();
        keyValuePairs.Clear();
        keyValuePairsRed.Clear();
    }
}
