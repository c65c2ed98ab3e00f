/*
 * Fixed top bar that shows the player's editable name and coin count. The name is saved to
 * UserFileData when editing ends, and the coin label reloads from Saver on each ChangeCoin
 * broadcast.
 */
using GameFrameWork;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GlobalTopPanel : BaseUIForm
{

  private InputField LevelText;
  private Text MoneryText;
  private Button SettingBtn;


  private void Awake()
  {
    CurrentUIType.UIForms_Type = UIFormType.Fixed;
    CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
    CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
    CurrentUIType.UI_IsCanBack = true;
  }

  // Start is called before the first frame update
  void Start()
  {

    LevelText = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Level").GetComponentInChildren<InputField>();
    MoneryText = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Money").GetComponentInChildren<Text>();
    SettingBtn = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Setting").GetComponentInChildren<Button>();
    LevelText.text = GetName();
    MoneryText.text = Saver.getMat(materKind.coin).count.ToString();
    SettingBtn.onClick.AddListener(() =>
    {
    });

    Messenger.AddListener("ChangeCoin", () =>
    {
        MoneryText.text = Saver.getMat(materKind.coin).count.ToString();
    });

    // Saves the field text even when empty; GetName later replaces an empty value with the
    // default.
    LevelText.onEndEdit.AddListener((string a) =>
    {
      UserFileData.GetInstance().SetStringForKey("GamePlayerName", LevelText.text);

    });



  }
  /// <summary>
  /// Returns the stored name. When none is stored or it is empty, it writes the default "我" and
  /// returns it, so later reads find a value.
  /// </summary>
  private string GetName()
  {
    //用户名
    string PlayerName = UserFileData.GetInstance().GetStringForKey("GamePlayerName");

    if (string.IsNullOrEmpty(PlayerName))
    {
      UserFileData.GetInstance().SetStringForKey("GamePlayerName", "我");
      return "我";
    }
    return PlayerName;
  }

  // Update is called once per frame
  void Update()
  {

  }
}
