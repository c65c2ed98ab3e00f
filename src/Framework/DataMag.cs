/// <summary>
/// 跨界面共享的数据
/// </summary>
public partial class DataMag : BaseInstance<DataMag>
{
    /// <summary>是否从主界面进入赛事</summary>
    public bool IsMainTo;

    public override void CleanUpData()
    {
    }
}
