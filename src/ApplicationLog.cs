/*
 * Writes the Unity log stream to a text file in a Log folder whose location depends on the
 * platform, using one lazily created object that survives scene loads. Awake creates the folder,
 * deletes the previous run's file and opens a UTF-8 writer. From then on, each message Unity
 * raises reaches MyLogCallback, which stamps the time, skips warnings, then writes and flushes the
 * line. OnDestroy unsubscribes and closes the writer under the same lock.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class ApplicationLog : MonoBehaviour
{
    //用于存储Log的对象锁
    private object lockObj = new object();

    //存储异常Log的数组
    private List<string> ExceptionGroup = new List<string>();

    //单例模式
    static private ApplicationLog instance = null;

    //存储Log的IO流
    private StreamWriter mStreamWrite = null;

    static public ApplicationLog Instacne
    {
        get
        {
            if (instance == null)
            {
                // Created on first access and kept across scene changes; Awake runs inside
                // AddComponent, so the file is already open when the getter returns.
                instance = new GameObject("ApplicationLog").AddComponent<ApplicationLog>();
                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    //Log文本存储的文件夹路径
    static private string FileSavePath
    {
        get
        {
            string _strPath = "";
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.LinuxPlayer)
            {
                _strPath = Application.persistentDataPath + "/Log";
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                _strPath = Application.dataPath + "/Log";
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                // In the editor dataPath ends in "/Assets", and removing that word leaves the
                // trailing slash: "/proj/Assets" becomes "/proj/" and then "/proj/Log", beside the
                // Assets folder.
                _strPath = Application.dataPath.Replace("Assets", "") + "Log";
            }
            else
            {
                _strPath = Application.persistentDataPath + "/Log";
            }

            return _strPath;
        }
    }

    //获取Log文件的路径
    static public string LogFilePath
    {
        get
        {
            return FileSavePath + "/LogFile.txt";
        }
    }

    //加载初始化脚本
    void Awake()
    {
        //初始化Bugly
        InitBugly();

        //创建Log存储文件夹
        if (!Directory.Exists(FileSavePath))
        {
            Directory.CreateDirectory(FileSavePath);
        }
        //如果存在上一次的日志文件就删除
        if (File.Exists(LogFilePath))
        {
            // Only the current run is kept, because the old file is removed before the writer
            // reopens the same path.
            File.Delete(LogFilePath);
        }

        //创建文件
        mStreamWrite = new StreamWriter(LogFilePath, true, Encoding.UTF8);
    }

    //Bugly初始化
    void InitBugly()
    {
        Application.logMessageReceived += MyLogCallback;
    }

    //销毁时释放IO资源
    void OnDestroy()
    {
        Application.logMessageReceived -= MyLogCallback;
        lock (lockObj)
        {
            // Unsubscribing first and nulling the writer here make any later callback return at
            // its null check.
            mStreamWrite.Close();
            mStreamWrite.Dispose();
            mStreamWrite = null;
        }
    }

    //监听Log输出的回调函数
    void MyLogCallback(string condition, string stackTrace, LogType type)
    {
        // Messages that arrive outside play mode, or before Awake has opened the writer, are
        // ignored.
        if (!Application.isPlaying || mStreamWrite == null)
            return;
 
        lock (lockObj)
        {
            string logStr = "";
            switch(type)
            {
                case LogType.Error:
                    // Errors and exceptions get the stack trace on a second line after "[MM_dd
                    // HH:mm:ss]Error:  condition"; other types get only that first line.
                    logStr = string.Format("[{2}]{1}:  {0}    \n{3}", condition, type.ToString(), System.DateTime.Now.ToString("MM_dd HH:mm:ss"), stackTrace);
                    break;
                case LogType.Warning:
                    return;
                case LogType.Exception:
                    logStr = string.Format("[{2}]{1}:  {0}    \n{3}", condition, type.ToString(), System.DateTime.Now.ToString("MM_dd HH:mm:ss"), stackTrace);
                    break;
                default:
                    logStr = string.Format("[{2}]{1}:  {0}   ", condition, type.ToString(), System.DateTime.Now.ToString("MM_dd HH:mm:ss"));
                    break;
            }

            if(type == LogType.Warning)
            {
                return;
            }

            mStreamWrite.WriteLine(logStr);
            // Flushing after each line keeps the file complete up to the last message even if
            // OnDestroy never runs.
            mStreamWrite.Flush();
            if (type == LogType.Exception)
            {
                if (!ExceptionGroup.Contains(condition))
                {
                    ExceptionGroup.Add(condition);
                }
            }
        }
    }

    //获取当前执行脚本的位置
    string GetFileLine()
    {
        StackTrace st = new StackTrace(true);
        string strLine = "";
        if (st != null)
        {
            // GetFrame yields null for indices that have no frame, and those are skipped.
            for (int i = -10; i < 100; i++)
            {
                StackFrame sf = st.GetFrame(i);
                if (sf == null)
                    continue;
                string strFileLine = string.Format("{2}  {0}({1})", sf.GetFileName(), sf.GetFileLineNumber(), i);
                strFileLine = GetScriptFileName(strFileLine);
                strLine += strFileLine + "\n";
            }
        }
        return strLine;
    }

    //获取脚本文件的全路径
    string GetScriptFileName(string strFileLine)
    {
        if (strFileLine == null || strFileLine == "")
        {
            return "";
        }
        strFileLine = strFileLine.Replace("\\", "/");
        int nIndex = strFileLine.IndexOf("/Scripts/");
        // Keeps the text from "Scripts/" onward; if the marker is absent, IndexOf gives -1 and the
        // whole string comes back.
        return strFileLine.Substring(nIndex + 1, strFileLine.Length - nIndex - 1);
    }

}
