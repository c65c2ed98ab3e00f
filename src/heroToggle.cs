/*
 * Acts as a position filter toggle for the hero list. Init sets its label and id from heroPosInfo.
 * Selecting it raises HeroToggle with that id, and deselecting it after a selection raises -1,
 * which UIHero treats as showing all heroes. OnDisable removes the listener before switching the
 * toggle off, so that change raises no event.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 各流派与全部英雄的toggle
/// </summary>
public class heroToggle : MonoBehaviour
{
    int id;
    [SerializeField] Text txt;
    Toggle tog;
    bool isOn;

    public void init(heroPosInfo info)
    {
        txt.text = info.fullName;
        id = info.id;
    }

    public void OnEnable()
    {
        tog = GetComponent<Toggle>();
        tog.onValueChanged.AddListener(OnValueChanged);
    }

    public void OnDisable()
    {
        tog.onValueChanged.RemoveAllListeners();
        tog.isOn = false;
    }

    void OnValueChanged(bool value)
    {
        if (value)
        {
            isOn = true;
            Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<int>(GameEventEnum.HeroToggle, id);
        }
        else
        {
            if (isOn)
            {
                Utils.SingleInstance<Utils.EventController<GameEventEnum>>.instance.OnEvent<int>(GameEventEnum.HeroToggle, -1);
                //不需要反选 因为所有tog共用一个toggleGroup 点击一个会关闭之前的
            }
        }
    }
}
