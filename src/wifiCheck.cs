/*
 * Watches network reachability once joinGame has succeeded and tells the UI about it through
 * EventController. It raises openUINetWork once when the connection drops and closeUINetWork once
 * when it returns; both events carry a waitArg with linkStr "waitNetWork". canOnLine remembers the
 * last state, so each event fires only on a change.
 */
using UnityEngine;
using Utils;
public class wifiCheck : Singleton<wifiCheck>
{
    public void Update()
    {
        if (!isJoinGame)
            return;
        //判断网络链接状态
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (!canOnLine)
            {
                waitArg waitArg = new waitArg()
                {
                    linkStr = "waitNetWork"
                };
                EventController<GameEventEnum>.instance.OnEvent(GameEventEnum.closeUINetWork, waitArg);
                canOnLine = true;
            }
        }
        else
        {
            // Only the first check that finds the network gone raises the event; later checks only
            // keep canOnLine false.
            if (canOnLine)
            {
                waitArg waitArg = new waitArg()
                {
                    linkStr = "waitNetWork",
                    str = "find"
                };
                EventController<GameEventEnum>.instance.OnEvent(GameEventEnum.openUINetWork, waitArg);
            }
            canOnLine = false;
        }
    }
    private bool canOnLine;
    private bool isJoinGame;
    public void joinGame()
    {
        // Does nothing when offline, so Update stays inactive until joinGame is called again while
        // reachable.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            isJoinGame = true;
            canOnLine = true;
        }
    }
}

public class waitArg
{
    public string linkStr;
    public string str;
}
