/// <summary>
/// Per-cell payload carrying the hero that bodyObj shows in a scroll list.
/// </summary>
public class bodyCellDataArg {
    public heroArg hero;
}
