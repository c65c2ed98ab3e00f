/*
 * Sets up the game when the scene starts. Awake loads eight configuration tables from their CSV
 * files into shared singletons. Start runs one-time first-launch setup, shows the loading screen,
 * and registers a handler that turns tip messages into a tips panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFrameWork;

public class GameEnter : MonoBehaviour
{
    void Awake()
    {
        dataInstance();
    }
    /// <summary>
    /// Runs from Awake so every table is cached before any Start method, including this one, reads
    /// it.
    /// </summary>
    private void dataInstance() 
    {
        BaseInstance<TheMainNumerical>.Instance.CachedCsvFile();
        BaseInstance<BroadcastContent>.Instance.CachedCsvFile();
        BaseInstance<TheLive>.Instance.CachedCsvFile();
        BaseInstance<CombatNumerical>.Instance.CachedCsvFile();
        BaseInstance<AiTableConfg>.Instance.CachedCsvFile();
        BaseInstance<TrainingConfgMag>.Instance.CachedCsvFile();
        BaseInstance<TeamName>.Instance.CachedCsvFile();
        BaseInstance<SkillInfoConfg>.Instance.CachedCsvFile();

    }
    void Start()
    {
        if (!UserFileData.GetInstance().GetBoolForKey("isFirst"))
        {
            UserFileData.GetInstance().SetBoolForKey("isFirst", true);
            reduceArg[] reduceArgs = {
        new reduceArg { kind = "mat", id = 2, count = -5000 }
            };
            Saver.reduce(reduceArgs, true);
            UserFileData.GetInstance().SetStringForKey("GamePlayerName", "超神俱乐部");
        }
        UIManager.GetInstance().ShowUIForms("loadScene_UILoading", "uilayer_1");
        // The handler opens the tips panel, then rebroadcasts the received text under
        // "TipMessageData".
        Messenger.AddListener<string>("TipMessAgeEnd", (string str) =>
        {
            UIManager.GetInstance().ShowUIForms("TipsPanel", "uilayer_1");
            Messenger.Broadcast<string>("TipMessageData", str);
        });
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
