/// <summary>
/// EventController 的事件
/// </summary>
public enum GameEventEnum
{
    /// <summary>
    /// Keys for EventController&lt;GameEventEnum&gt;; CsvDataCached raises whichever key it is
    /// given once every table is loaded.
    /// </summary>
    CsvInfo_LoadComplete,
    SceneIsComplete,
    TimeThread,
    AstrologyEndTime,
    AstrologyReInit,
    AstrologyShowAnimal,
    AstrologyShowBody,
    AstrologyShowEndAnimal,
    AstrologyToggle,
    ReInitHeroUI,
    HeroToggle,
    FireCloseUI,
    openUINetWork,
    closeUINetWork,
}
