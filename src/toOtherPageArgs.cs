/// <summary>
/// Carries an event name and an untyped payload as one argument object.
/// </summary>
public class toOtherPageArgs
{
    public string currEvent;
    public object sendData;
}
