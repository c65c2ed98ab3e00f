#nullable disable
public class AlredyGet
{
  public SkillInfo skillInfo;
  public int LevelNum;
}
