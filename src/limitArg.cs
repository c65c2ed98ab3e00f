/// <summary>点击穿透的限制参数(clickOver.limit,尚无成员)</summary>
public class limitArg
{
}
