/*
 * Plays short effects and background music by integer ID, mapping each ID to an asset path
 * registered in Awake. Every AudioSource is added to the manager's own GameObject and recycled
 * through a pool: GetAudioSource takes from it, and RemoveAudioSource returns a source once it has
 * stopped. Effects are tracked per ID in lists that Update scans each frame, pooling finished
 * sources and firing the ID's stored callback. Music uses one source per ID, loaded through
 * Addressables in a coroutine and released by StopMusic. Global on/off flags and volumes are
 * stored so that new sources start with the current settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;
using static UI.UIHelper;

public class SoundManager : MonoBehaviour
{
    //无效的音乐ID
    private const int INVALID_ID = -1;

    //是否打开音乐
    private bool MusicActive = true;
    //是否打开音效
    private bool SoundActive = true;
    //音效的音量
    private float SoundVolume = 1.0f;
    //音乐的音量
    private float MusicVolume = 1.0f;
    //记录当前正在播放的音乐ID，同一时间只允许播放一首音乐
    private int currentMusic = INVALID_ID;
    //记录所有正在播放的音效AudioSource组建，允许同一个id同时播放多个
    private Dictionary<int, List<AudioSource>> SoundEnableAudioSourceList = new Dictionary<int, List<AudioSource>>();
    //记录当前正在播放的音乐AudioSource组建
    private Dictionary<int, AudioSource> MusicEnableAudioSourceList = new Dictionary<int, AudioSource>();
    //声音播放完毕的回调函数
    private Dictionary<int, Action> SoundEffectCallBackList = new Dictionary<int, Action>();
    //存储AudioSource组建的池子
    private List<AudioSource> DisabelAudioSourceList = new List<AudioSource>();
    //音频数组里面存储AudioSource组建
    private List<AudioSource> audioSource;

    //声音ID跟其路径，需要在Awake方法里面绑定数据
    private Dictionary<int, string> soundPathDic = new Dictionary<int, string>();

    //单例写法
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Built on first access and kept across scenes; Awake runs inside AddComponent, so
                // the ID table is filled before the getter returns.
                instance = new GameObject(nameof(SoundManager)).AddComponent<SoundManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    //加载声音档案
    void Awake()
    {
        // Any ID not added here makes PlayAudioOnce return null and PlayMusic end at once.
        soundPathDic.Add(0, "Atlas/Audio/LCBGM.mp3");
        soundPathDic.Add(1, "Atlas/Audio/LCBM.mp3");
    }

    /// <summary>
    /// 停止一段声音的播放
    /// </summary>
    /// <param name="audiosource"></param>
    private void StopAudioClip(AudioSource audiosource)
    {
        audiosource.Stop();
        // Stop makes isPlaying false, which RemoveAudioSource requires before it pools a source;
        // the clip is dropped as well.
        audiosource.clip = null;
    }


    /// <summary>
    /// 获取一个可用的AudioSource组建
    /// </summary>
    /// <returns></returns>
    private AudioSource GetAudioSource()
    {
        AudioSource a = null;
        //当DisabelAudioSourceList不为空时，从池子内释放一个AudioSource组建给他，
        //否则就新建一个AudioSource返回。
        if (DisabelAudioSourceList.Count > 0)
        {
            // Reuses the oldest pooled source and resets loop, volume and pitch. This matters for
            // PlayMusic, which never sets pitch itself.
            a = DisabelAudioSourceList[0];
            a.loop = false;
            a.clip = null;
            a.volume = 1;
            a.pitch = 1;
            StopAudioClip(a);
            DisabelAudioSourceList.RemoveAt(0);
        }
        else
        {
            // With an empty pool a new source is added to this GameObject; this class reuses
            // sources but does not destroy them.
            a = this.gameObject.AddComponent<AudioSource>();
        }
        return a;
    }

    /// <summary>
    /// 设置音乐的开关
    /// </summary>
    /// <param name="flag"></param>
    public void SetMusicActive(bool flag)
    {
        if (MusicActive == flag)
        {
            return;
        }

        // Re-enabling replays music from the start, because disabling used Stop rather than Pause.
        if (flag == true)
        {
            foreach (AudioSource item in this.MusicEnableAudioSourceList.Values)
            {
                item.Play();
            }
        }
        else
        {
            foreach (AudioSource item in this.MusicEnableAudioSourceList.Values)
            {
                item.Stop();
            }
        }

        MusicActive = flag;
    }

    /// <summary>
    /// 设置音效的开关
    /// </summary>
    /// <param name="flag"></param>
    public void SetSoundActive(bool flag)
    {
        if (SoundActive == flag)
        {
            return;
        }

        if (flag == true)
        {
            foreach (List<AudioSource> list in this.SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    list[i].Play();
                }
            }
        }
        else
        {
            // Update recycles the stopped effect sources on its next pass and fires their ID
            // callbacks.
            foreach (List<AudioSource> list in this.SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    StopAudioClip(list[i]);
                }
            }
        }

        SoundActive = flag;
    }

    /// <summary>
    /// 设置音乐的音量
    /// </summary>
    /// <param name="volume"></param>
    private void SetMusicVolume(float volume)
    {
        // Applies the value to live music sources and keeps it for the next PlayMusic.
        foreach (AudioSource item in this.MusicEnableAudioSourceList.Values)
        {
            item.volume = volume;
        }

        MusicVolume = volume;
    }

    /// <summary>
    /// 设置音效的音量
    /// </summary>
    /// <param name="volume"></param>
    private void SetSoundVolume(float volume)
    {
        if (this.SoundEnableAudioSourceList != null)
        {
            foreach (List<AudioSource> list in this.SoundEnableAudioSourceList.Values)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    list[i].volume = volume;
                }
            }
        }

        SoundVolume = volume;
    }

    /// <summary>
    /// 播放一段音效
    /// </summary>
    /// <param name="ID"></param>音效ID
    /// <param name="callback"></param>结束后的回调
    /// <param name="pitch"></param>播放速度
    /// <param name="isReplace"></param>同一ID传入一段新的声音时，是否替换当前正在播放的音效
    /// <returns></returns>
    public AudioSource PlayAudioOnce(int ID, Action callback = null, float pitch = 1, bool isReplace = false)
    {
        if(!SoundActive)
        {
            return null;
        }
        string soundPath = string.Empty;
        if (!soundPathDic.TryGetValue(ID, out soundPath))
        {
            return null;
        }
        AudioClip audioClip = FactoryManager.assetFactory.GetAudio(soundPath);
        if (!SoundEnableAudioSourceList.TryGetValue(ID, out audioSource))
        {
            audioSource = new List<AudioSource>();
        }
        AudioSource AS;
        //当isReplace不空时，表示需要替换当前ID下的声音
        if (isReplace)
        {
            // The replaced sources are stopped but stay in the list, so Update pools them on the
            // next frame.
            for (int i = 0; i < audioSource.Count; ++i)
            {
                StopAudioClip(audioSource[i]);
            }
        }

        AS = GetAudioSource();
        AS.clip = audioClip;
        AS.loop = false;
        AS.pitch = pitch;
        // The new source takes the stored effect volume rather than the pool's reset value of 1.
        AS.volume = SoundVolume;
        AS.Play();
        audioSource.Add(AS);
        // Writing the list back covers an ID seen for the first time, whose list was just created.
        SoundEnableAudioSourceList[ID] = audioSource;
        //如果传入了回调，就存储回调
        if (callback != null)
        {
            SoundEffectCallBackList[ID] = callback;
        }
        return AS;
    }

    /// <summary>
    /// 播放一段循环的声音
    /// </summary>
    /// <param name="ID"></param>
    public void PlayAudioLoop(int ID)
    {
        List<AudioSource> list = null;
        // A loop starts only when the ID has no live source, so a one-shot still playing under
        // that ID also blocks it.
        if (SoundEnableAudioSourceList.TryGetValue(ID, out list))
        {
            if (list != null && list.Count > 0)
            {
                return;
            }
        }
        AudioSource AS;
        AS = PlayAudioOnce(ID);
        if (AS != null)
        {
            // PlayAudioOnce has already started playback, so looping is switched on afterwards; a
            // null result means sound is off or the ID is unknown.
            AS.loop = true;
        }
    }

    /// <summary>
    /// 播放一段音乐
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public IEnumerator PlayMusic(int ID)
    {
        if (!MusicActive)
        {
            yield break;
        }
        if (MusicEnableAudioSourceList.ContainsKey(ID))
        {
            yield break;
        }

        string soundPath = string.Empty;
        if (!soundPathDic.TryGetValue(ID, out soundPath))
        {
            yield break;
        }

        // currentMusic changes before the asset loads, while MusicEnableAudioSourceList gets its
        // entry only once loading is done.
        currentMusic = ID;

        //异步加载音频
        AsyncOperationHandle<AudioClip> audioClip = Addressables.LoadAssetAsync<AudioClip>(soundPath);
        // Yielding the handle suspends the coroutine until the Addressables load completes.
        yield return audioClip;

        AudioSource AS;
        AS = GetAudioSource();
        AS.clip = audioClip.Result;
        AS.volume = MusicVolume;
        AS.loop = true;
        MusicEnableAudioSourceList[ID] = AS;
        AS.Play();
    }

    public async Task<AudioClip> GetAudio(string FillName)
    {
       // Awaits loadT from UI.UIHelper and returns the loaded clip from its result.
       return (await loadT<AudioClip>(FillName)).Result;
    }

    /// <summary>
    /// 切换背景音乐
    /// </summary>
    /// <param name="ID"></param>
    public void SwitchMusic(int ID)
    {
        // Example: with music 0 playing, SwitchMusic(1) stops 0 and starts 1; calling
        // SwitchMusic(1) again skips the stop, and PlayMusic exits because ID 1 is already
        // registered.
        if (currentMusic != INVALID_ID && currentMusic != ID)
        {
            StopMusic(currentMusic);
        }
        StartCoroutine(PlayMusic(ID));
    }

    /// <summary>
    /// 停止播放声音
    /// </summary>
    /// <param name="ID"></param>
    public void StopAudio(int ID)
    {

        List<AudioSource> list = null;
        SoundEnableAudioSourceList.TryGetValue(ID, out list);
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                StopAudioClip(list[i]);
                // Stopping comes first because RemoveAudioSource skips sources that are still
                // playing.
                RemoveAudioSource(list[i]);
                if (SoundEffectCallBackList.ContainsKey(ID))
                {
                    // The callback runs on the first pass and is then removed, so it fires once
                    // however many sources the ID had.
                    SoundEffectCallBackList[ID]();
                    SoundEffectCallBackList.Remove(ID);
                }
            }
            list.Clear();
        }
    }

    /// <summary>
    /// 停止播放音乐
    /// </summary>
    /// <param name="ID"></param>
    public void StopMusic(int ID)
    {
        AudioSource AS = null;
        if (MusicEnableAudioSourceList.TryGetValue(ID, out AS))
        {
            // Releases the Addressables asset that PlayMusic loaded, before the clip reference is
            // cleared.
            Addressables.Release(AS.clip);
            StopAudioClip(AS);
            MusicEnableAudioSourceList.Remove(ID);
            RemoveAudioSource(AS);
            currentMusic = INVALID_ID;
        }
    }

    /// <summary>
    /// 是否播放音乐
    /// </summary>
    /// <param name="play"></param>
    public void PlayOrPauseMusic(bool play)
    {
        foreach (AudioSource item in MusicEnableAudioSourceList.Values)
        {
            if (item != null)
            {
                if (play)
                {
                    item.Play();
                }
                else
                {
                    // Pause keeps the playback position, unlike SetMusicActive, which stops the
                    // sources.
                    item.Pause();
                }
            }
        }
    }

    void Update()
    {
        //遍历记录当前播放的音效
        foreach (KeyValuePair<int, List<AudioSource>> item in SoundEnableAudioSourceList)
        {
            //遍历一个ID下的声音列表
            for (int i = 0; i < item.Value.Count; ++i)
            {
                AudioSource audio = item.Value[i];
                if (!audio.isPlaying)
                {
                    RemoveAudioSource(audio);
                    // RemoveAt shifts later items down, so i steps back: with [A, B] and A
                    // finished at i = 0, the next pass checks B at index 0.
                    item.Value.RemoveAt(i--);
                    if (SoundEffectCallBackList.ContainsKey(item.Key))
                    {
                        // The callback fires for the first finished source of the ID, even while
                        // other sources under that ID still play.
                        SoundEffectCallBackList[item.Key]();
                        SoundEffectCallBackList.Remove(item.Key);
                    }
                }
            }
        }

    }

    /// <summary>
    /// 把正在播放的AudioSource重新丢进池子里
    /// </summary>
    /// <param name="audioSource"></param>
    private void RemoveAudioSource(AudioSource audioSource)
    {
        // A playing source is not pooled, so callers stop a source before passing it here.
        if (audioSource != null && !audioSource.isPlaying)
        {
            StopAudioClip(audioSource);
            DisabelAudioSourceList.Add(audioSource);
        }
    }

}
