/// <summary>
/// A named interval timer driven from outside: the owner advances TimeElapse and calls Handler,
/// which fires the callback once elapsed time reaches the interval. RepeatCount is only stored and
/// exposed; Handler does not stop at it.
/// </summary>
public class TimerItem
{
    //计时器名称
    string m_name;
    //重复次数
    int m_repeatCount;
    //当前次数
    int m_currCount;
    //计数器
    float m_timeElapse;
    //间隔计数
    float m_interval;
    //回调
    TimeCallBack m_callback;
    //参数
    object m_param;
    
    //构造
    public TimerItem(string name, float interval, int repeatCount, object param, TimeCallBack callback)
    {
        m_param = param;
        m_name = name;
        m_interval = interval;
        m_repeatCount = repeatCount;
        m_callback = callback;
        m_timeElapse = 0;
    }
    //每一帧回调
    public void Handler()
    {
        // With an interval of 1 and 1.02 elapsed, the callback gets count 1 and 1.02, and elapsed
        // resets to 0, dropping any overshoot.
        if (m_interval <= m_timeElapse)
        {
            float interval = m_timeElapse;
            m_timeElapse = 0;
            m_currCount++;
            if (m_callback != null)
                m_callback(m_param, m_currCount, interval);
        }
    }
    //计数器
    public float TimeElapse
    {
        set { m_timeElapse = value; }
        get { return m_timeElapse; }
    }
    //当前次数
    public int CurrCount
    {
        get { return m_currCount; }
    }
    //总执行次数
    public int RepeatCount
    {
        get { return m_repeatCount; }
    }
    //计时器名称
    public string Name
    {
        get { return m_name; }
    }
}    
