/*
 * Controls one toggle for an astrology method. Init loads the method from astrologyFuncInfo by id
 * and switches the toggle on when Saver.cacheFuncIdArr already holds that id for this objIndex and
 * barIndex. OnEnable must run before init, because tog is assigned there. OnValueChanged raises
 * AstrologyToggle when the toggle is selected, and when it is deselected only if isOn shows it was
 * selected.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class astrologySelectObj : MonoBehaviour
{
    [SerializeField] Text text;
    Toggle tog;
    int objIndex;
    int barIndex;
    astrologyFuncInfo info;
    bool isOn;
    
    public void init(int id , int objIndex , int barIndex)
    {
        var funcDic = Game.Instance.CsvDataCached.GetCsvFileDatas<astrologyFuncInfo>(); // 获取占卜方法信息
        info = funcDic[id];
        text.text = info.funcName;
        this.objIndex = objIndex;
        this.barIndex = barIndex;
        isOn = false;
        if (Saver.cacheFuncIdArr.ContainsKey(objIndex) && Saver.cacheFuncIdArr[objIndex][barIndex] != null &&
            info.id == Saver.cacheFuncIdArr[objIndex][barIndex].id)//已经完成的选选择  直接选中
        {
            // Setting isOn fires onValueChanged when the value changes, so a cached choice also
            // raises AstrologyToggle.
            tog.isOn = true;
        }
    }

    public void OnEnable()
    {
        tog = GetComponent<Toggle>();
        tog.onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(bool value)
    {
        if (value)
        {
            isOn = true;
            Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<AstrologyToggle>(GameEventEnum.AstrologyToggle, new AstrologyToggle
            {
                info = info,
                astrologyObjIndex = objIndex,
                barIndex = barIndex
            });
        }
        else
        {
            // The isOn check skips the deselect event for a toggle that was never selected.
            if (isOn)
            {
                isOn = false;
                Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<AstrologyToggle>(GameEventEnum.AstrologyToggle, new AstrologyToggle
                {
                    info = info,
                    astrologyObjIndex = objIndex,
                    barIndex = barIndex
                });
            }
        }
    }

    public void clearObj()
    {
        // info is cleared before the toggle turns off, so a deselect event raised by this call
        // carries a null info.
        info = null;
        tog.isOn = false;
    }

    public void OnDisable()
    {
        tog.onValueChanged.RemoveAllListeners();
        clearObj();
    }


}
