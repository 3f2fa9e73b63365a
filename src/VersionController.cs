/*
 * Persistent singleton that compares the float buildVersion set on the component with a version
 * read from a remote text file. When offline, CheckVersion shows a message box whose button loads
 * the Ingame scene; otherwise it starts the ReqVersion coroutine. The result goes out through
 * _OnIsVersionSame: true when the build is at least as new as the remote value, false when it is
 * older, and true whenever downloading or parsing fails.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class VersionController : MonoBehaviour {

    #region Define Command

    private const string _VERSION_URL = "https://files.example/version.txt?dl=1";

    #endregion

    #region Define Member Variables - Public Nested / Member Variables Definition og Local

    /// <summary>
    /// Starts as an empty lambda so the coroutine can report even when nothing has subscribed.
    /// </summary>
    public System.Action<bool> _OnIsVersionSame = (bool x) => { };

    private string _DOWNLOAD_FILE_PATH = string.Empty;

    private static VersionController _inst = null;

    #endregion

    #region Define Property - Public Nested / Property Definition og Local

    public static VersionController Instance
    {
        get { return _inst; }
    }

    #endregion

    #region Define Local Field - Public Nested / Local FieldDefinition og Local

    public float buildVersion = 0f;
    #endregion

    #region Define UNITY Function - Public Nested / UNITY Function Definition of Local
    private void Awake()
    {
        // Awake stores the latest instance and keeps it across scene loads; Instance is null until
        // some object has woken.
        _inst = this;
        _DOWNLOAD_FILE_PATH = Application.persistentDataPath + "/version.txt";
        DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Define External Event Handler Function - Public Nested / External Event Handler Function Definition of Local

    public void CheckVersion()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI.MsgBox.Data msgbox = new UI.MsgBox.Data(StringTable.Instance[2012], StringTable.Instance[1], ReloadInGameScene);
            UI.UIManager.Instance.OpenUI(UI.DepthManager.EnumLayer.SystemPopup, UI.Target.UIMsgBox, msgbox);
        }
        else
        {
            StartCoroutine("ReqVersion");
        }
    }

    private void ReloadInGameScene()
    {
        Scene.Manager.Instance.ChangeScene(Scene.Type.Ingame);
    }
    #endregion

    IEnumerator ReqVersion()
    {
        WWW www = new WWW(_VERSION_URL);

        bool isError = false;
        while (false == www.isDone)
        {
            yield return www;

            if (false == string.IsNullOrEmpty(www.error))
            {
                isError = true;
                _OnIsVersionSame(true);
                DebugEx.LogError("Downloading a version file is error.");
                break;
            }
        }

        if (isError == true)
            yield break;

        try
        {
            // The downloaded text is written to the persistent file and then read back, and that
            // read-back copy is what gets parsed.
            File.WriteAllText(_DOWNLOAD_FILE_PATH, www.text);
            string version = File.ReadAllText(_DOWNLOAD_FILE_PATH);
            float webVersion = ParseToFloat(version);
            CheckVersion(webVersion);
        }
        catch
        {
            _OnIsVersionSame(true);
            DebugEx.LogError("Parsing a version file is error.");
        }
    }
    private float ParseToFloat(string str)
    {
        // Takes the text after the first underscore: 'v_1.25' splits into 'v' and '1.25' and
        // parses as 1.25 with invariant culture. With no underscore, strs[1] throws, and the
        // caller's catch turns that into a true report.
        string[] strs = str.Split('_');
        return float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture);
    }
    private void CheckVersion(float webVersion)
    {
        // Equal counts as same: buildVersion 1.2 against web 1.2 reports true, and against 1.3
        // reports false.
        if (buildVersion >= webVersion)
        {
            _OnIsVersionSame(true);
        }
        else
        {
            _OnIsVersionSame(false);
        }
    }
}
