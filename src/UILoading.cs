/*
 * Drives the loading screen. On display it starts the one-time setup of the game singletons and
 * the CSV load, then moves a slider toward a target taken from the file count. When the CSV load
 * completes, OnLoadCallBack seeds starting heroes, materials and search entries on the first run
 * only, then starts the time thread. OnCompleteCallBack counts scene-complete events and then
 * opens the main panels or activates the next scene. Both handlers are registered in OnShow and
 * removed in OnDisable, and Update stays idle until showPercent has run for a frame.
 */
using Csv;
using Cysharp.Threading.Tasks;
using GameFrameWork;
using ServerPbNameSpace;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utils;
using UI;
using static UI.UIHelper;

public class UILoading : BaseUIForm
{
    /// <summary>
    /// Counts SceneIsComplete events since the last reset and is compared against initNum.
    /// </summary>
    private int completeCount;
    /// <summary>
    /// fileCount is the number reported by CsvDataCached.init and is set to 0 when loading
    /// completes; showFileCount and file let Update notice that change once.
    /// </summary>
    private int fileCount;
    private int showFileCount;

    private float loadingSpeed = 1;

    public Slider loadingSlider;
    public Text loadingText;
    public Button startBtn;
    private float targetValue;

    //场景的名字或路径
    string sceneName;
    /// <summary>
    /// Held false until showPercent has set up state, keeping Update idle.
    /// </summary>
    bool updateOpen = false;
    private int file;

    void Awake()
    {
        //表单类型
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        //是否隐藏其他界面
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
        //是否穿透
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        //显示动画类型
        CurrentUIType.UIForm_Tween = UIShowAnimaType.Ordinary;
        //是否可以回退
        CurrentUIType.UI_IsCanBack = true;
        GetObjectThis();
    }

    private void GetObjectThis()
    {

    }

    public override void Display()
    {
        base.Display();

        loadArgs args = new loadArgs();
        // sceneName is the value stored by the previous showPercent run.
        args.sceneName = sceneName;
        args.data = null;
        OnShow(args);
    }

    void OnShow(params object[] args)
    {
        StopAllCoroutines();
        startBtn.onClick.RemoveAllListeners();
        startBtn.gameObject.SetActive(false);
        loadingSlider.gameObject.SetActive(true);
        // Paired with the removals in OnDisable.
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent(GameEventEnum.CsvInfo_LoadComplete, OnLoadCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.AddEvent(GameEventEnum.SceneIsComplete, OnCompleteCallBack);

        completeCount = 0;
        foreach (var item in args)
        {
            if (item is loadArgs)
            {
                loadArgs t = (loadArgs)item;
                StartCoroutine(showPercent(t.sceneName, t.data));
            }
        }
    }

    void OnCompleteCallBack()
    {
        // Once completeCount reaches initNum: with initNum 0 the next scene is activated after it
        // loads; otherwise the main panels open only if s_allScene tracks more than one scene.
        completeCount++;
        if (completeCount >= initNum)
        {
            if (initNum == 0)
            {
                StartCoroutine(waitMoment());
            }
            else
            {
                if (s_allScene.Count > 1)
                {
                    UIManager.GetInstance().ShowUIForms("ChaoShenMain", "uilayer_1");
                    UIManager.GetInstance().ShowUIForms("GlobalTopPanel", "uilayer_1");
                }
            }
        }
    }

    void showBtn()
    {
        startBtn.gameObject.SetActive(true);
    }

    IEnumerator waitMoment()
    {
        // Polls at each end of frame until the scene at s_allScene[1] is loaded, then activates it
        // and reveals the start button.
        Scene load = SceneManager.GetSceneByName(s_allScene[1].Result.Scene.name);
        while (!load.isLoaded)
        {
            yield return new WaitForEndOfFrame();
        }
        s_allScene[1].Result.ActivateAsync(); //异步激活场景
        showBtn();
    }

    void OnLoadCallBack()
    {
        fileCount = 0;
        // The saved Initialization flag is 0 only before the first seeding and is set to 1 at the
        // end, so seeding runs once per save.
        if (ES3.Load<int>("Initialization", 0) == 0)
        {
            Dictionary<int, heroInfo> heros = Singleton<Game>.Instance.CsvDataCached.GetCsvFileDatas<heroInfo>();

            //初始化英雄
            for (int i = 0; i < 6; i++)
            {
                // Hero ids 1 to 6 are looked up directly, so the hero table must contain those
                // keys.
                int index = i + 1;
                Saver.signHero(Saver.initHero(heros[index]));
            }

            //初始化材料
            Dictionary<int, materialInfo> mat = Singleton<Game>.Instance.CsvDataCached.GetCsvFileDatas<materialInfo>();
            foreach (var item in mat.Keys)
            {
                if (mat[item].initNum > 0)
                {
                    reduceArg[] arrg = new reduceArg[1];
                    arrg[0].kind = MaterialKind.Mat.ToString();
                    arrg[0].id = mat[item].id;
                    // The starting amount is passed negated to Saver.reduce.
                    arrg[0].count = -mat[item].initNum;
                    Saver.reduce(arrg, true);
                }
            }

            //初始化搜索器
            List<searchArg> searchData = Saver.searchData;
            Dictionary<int, astrologyInfo> search = Singleton<Game>.Instance.CsvDataCached.GetCsvFileDatas<astrologyInfo>();
            foreach (var item in search.Keys)
            {
                // Search entries flagged init 1 are appended with state 1, indexed by their table
                // id.
                if (search[item].init == 1)
                {
                    searchArg arg = new searchArg();
                    arg.index = search[item].id;
                    arg.state = 1;
                    searchData.Add(arg);
                }
            }
            Saver.searchData = searchData;
            ES3.Save<int>("Initialization", 1);
        }
        // The time thread starts on every load completion, whether or not seeding ran.
        Singleton<Game>.Instance.TimeThread.starTime();
    }

    private void OnDisable()
    {
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent(GameEventEnum.CsvInfo_LoadComplete, OnLoadCallBack);
        SingleInstance<EventController<GameEventEnum>>.instance.RemoveEvent(GameEventEnum.SceneIsComplete, OnCompleteCallBack);
    }

    IEnumerator showPercent(string sceneName, object args)
    {
        this.sceneName = sceneName;
        loadingSlider.value = 0;
        // A null ObjectPool marks the first run; the singletons and the CSV load are set up only
        // then.
        if (Singleton<Game>.Instance.ObjectPool == null)
        {
            Singleton<Game>.Instance.wifiCheck = Singleton<wifiCheck>.Instance;
            Singleton<Game>.Instance.wifiCheck.joinGame();
            Singleton<Game>.Instance.CsvDataCached = Singleton<CsvDataCached>.Instance;
            Singleton<Game>.Instance.ObjectPool = Singleton<ObjectPool>.Instance;
            Singleton<Game>.Instance.CsvDataCached.init(out fileCount);
            Singleton<Game>.Instance.TimeThread = Singleton<TimeThread>.Instance;
            showFileCount = fileCount;
            if (fileCount == 0)
            {
                // With zero files showFileCount becomes -1, so Update still sees fileCount differ
                // from it and runs its completion branch once.
                showFileCount = -1;
            }
            Singleton<Game>.Instance.CsvDataCached.addLoadCsvThread(GameEventEnum.CsvInfo_LoadComplete);
        }



        yield return new WaitForEndOfFrame();
        updateOpen = true;
    }

    void Update()
    {
        if (!updateOpen)
        {
            return;
        }

        // Example: init reports 12 files, so the target stays 12 - 12 = 0 while loading. Once
        // OnLoadCallBack sets fileCount to 0, the middle branch runs once (file = 12,
        // showFileCount = 0, completeCount = 0), and from the next frame the target is 12. With 0
        // files, file becomes -1.
        if (fileCount != 0)
        {
            targetValue = showFileCount - fileCount;
        }
        else if (fileCount == 0 && fileCount != showFileCount)
        {
            file = showFileCount;
            showFileCount = fileCount;
            completeCount = 0;
        }
        else
        {
            targetValue = file;
        }
        if (targetValue != loadingSlider.value)
        {
            // The slider eases toward the target by deltaTime times loadingSpeed each frame;
            // reading exactly 1 closes this form and opens the main panels.
            loadingSlider.value = Mathf.Lerp(loadingSlider.value, targetValue, Time.deltaTime * loadingSpeed);
            if (loadingSlider.value == 1)
            {
                UIManager.GetInstance().CloseUIForms("loadScene_UILoading");
                UIManager.GetInstance().ShowUIForms("ChaoShenMain", "uilayer_1");
                UIManager.GetInstance().ShowUIForms("GlobalTopPanel", "uilayer_1");
            }
            // Snapping within 0.01 stops the lerp from creeping toward the target without end.
            if (Mathf.Abs(loadingSlider.value - targetValue) < 0.01f)
            {
                loadingSlider.value = targetValue;
            }
        }

        if (Singleton<Game>.Instance.TimeThread.hasNet)
        {
            // Shown only while the time thread reports a network connection; the cast truncates,
            // so 0.456 shows 45%.
            loadingText.text = (int)(loadingSlider.value * 100) + "%";
        }
    }
}
