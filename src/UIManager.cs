/*
 * Keeps a stack of open UI panels and drives their lifecycle: EnterPanel pauses the current top
 * and pushes and enters the requested panel, while PopPanel exits the top and resumes the one
 * below. Panels are created on demand by GetPanel from prefab paths read from the UIPanelType JSON
 * resource when the singleton is built, then cached by type under the UIPanels object. Every panel
 * is matched by the type its BasePanel reports, so a prefab's panelType must match its JSON entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PanelManager
{
    /// <summary>
    /// Created lazily on first access to Instance; the constructor parses the JSON, so the
    /// UIPanelType text asset must be in Resources by then.
    /// </summary>
    private static PanelManager m_instance;
    //UIPanel所在的根节点
    private Transform CanvasTransform {
        get {
            if (m_canvasTransform == null) {
                // Looked up by name once and cached; every panel is parented here.
                m_canvasTransform = GameObject.Find("UIPanels").transform;
            }
            return m_canvasTransform;
        }
    }

    private Transform m_canvasTransform;

    //UIPanel路径字典
    private Dictionary<UIPanelType, string> m_panelPathDict;
    //存储已经初始化出来的UIPanel预制体的字典
    private Dictionary<UIPanelType, BasePanel> m_panels;

    //页面栈，存储已经显示了的UIPanel
    private Stack<BasePanel> m_currentPanelStack = new Stack<BasePanel>();

    //对外提供的单例对象
    public static PanelManager Instance {
        get {
            if (m_instance == null)
            {
                m_instance = new PanelManager();
            }
            return m_instance;
        }
    }

    public PanelManager() {
        ParseUIPanelTypeJson();
    }

    /// <summary>
    /// EnterPanel and PopPanel raise this before anything else without testing it for null, so a
    /// handler must be attached before either is called.
    /// </summary>
    public event ChangeUIPanel changeUIPanel;

    public void PushPanel(UIPanelType panelType) {
        
    }

    /// <summary>
    /// Exits the top panel, resumes the next with its default argument, then enters panelType with
    /// animation on.
    /// </summary>
    public void PopPanel(UIPanelType panelType) {
        PopPanel(false);
        EnterPanel(panelType,true);
    }

    /// <summary>
    /// 显示一个新的UIPanel
    /// </summary>
    public void EnterPanel(UIPanelType panelType,bool anim=true) {
        changeUIPanel();

        if (m_currentPanelStack == null)
        {
            m_currentPanelStack = new Stack<BasePanel>();
        }

        //栈内有UI界面
        if (m_currentPanelStack.Count > 0)
        {
            //获取栈顶的UIPanel
            BasePanel topPanel = m_currentPanelStack.Peek();
            // Re-entering the panel already on top neither pauses nor re-pushes it, but OnEnter
            // still runs again. Example: with stack [A], EnterPanel(A) only calls A.OnEnter.
            if (topPanel.GetPanelType() != panelType)
            {
                topPanel.OnPause(anim);
            }
        }

        //显示要显示的UIPanel
        BasePanel panelToEnter = GetPanel(panelType);
        //将显示的UIPanel加入栈
        /*WARN:此处存在问题，当设置panelToEnter.OnPause()之后，再将这个界面加入栈
		*     如果不判断panelToEnter在栈中是否存在，则调用PopUIPanel方法时将会使
		*     此界面在OnEnter未被调用的情况下被OnExit，所以设置此判断
		*/
        bool isExist = false;
        // Scans the whole stack, not just the top, so a panel lower down is entered again without
        // a second copy being pushed.
        foreach (var item in m_currentPanelStack)
        {
            if (item.GetPanelType() == panelType)
            {
                isExist = true;
            }
        }

        if (!isExist)
        {
            m_currentPanelStack.Push(panelToEnter);
        }

        panelToEnter.OnEnter();
    }

    /// <summary>
    /// Pushes without calling any lifecycle method; the caller is left to run OnEnter.
    /// </summary>
    public void PushPanel(BasePanel basePanel) {
        if (m_currentPanelStack == null) {
            m_currentPanelStack = new Stack<BasePanel>();
        }
        m_currentPanelStack.Push(basePanel);
    }
    
    /// <summary>
    /// 隐藏一个UIPanel，并且显示下一个UIPanel
    /// </summary>
    public void PopPanel(bool exitTop=false) {
        changeUIPanel();

        if (m_currentPanelStack == null) {
            m_currentPanelStack = new Stack<BasePanel>();
        }

        if (m_currentPanelStack.Count <= 0)
        {
            return;
        }

        //关闭栈顶页面的显示
        BasePanel topPanel = m_currentPanelStack.Pop();
        topPanel.OnExit();

        if (m_currentPanelStack.Count <= 0)
        {
             return;
        }

        //显示下一个UIPanel
        BasePanel nextTopPanel = m_currentPanelStack.Peek();
        nextTopPanel.OnResume(exitTop);
    }
    
    public void PopTopPanel(UIPanelType panelType) {

        if (m_currentPanelStack == null) {
            m_currentPanelStack = new Stack<BasePanel>();
        }

        BasePanel topPanel = null;
        if (m_currentPanelStack.Count > 0) {
            topPanel = m_currentPanelStack.Peek();
            topPanel.OnPause(true);
        }

        BasePanel panelToEnter = GetPanel(panelType);

        if (m_currentPanelStack == null) {
            m_currentPanelStack = new Stack<BasePanel>();
        }

        if (m_currentPanelStack.Count > 0) {
            topPanel = m_currentPanelStack.Pop();
            topPanel.OnExit();
        }

        m_currentPanelStack.Push(panelToEnter);
        panelToEnter.OnEnter();
    }

    public bool IsPanelExist(UIPanelType type) {
        foreach (var item in m_currentPanelStack)
        {
            if (item.GetPanelType() == type)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// 根据面板类型得到实例化的面板（在场景中查找或新实例化）
    /// </summary>
    /// <param name="panelType">Panel type.</param>
    private BasePanel GetPanel(UIPanelType panelType) {
        if (m_panels == null)
        {
            m_panels = new Dictionary<UIPanelType, BasePanel>();
        }

        //检查缓存
        BasePanel panel = m_panels.GetValueOrDefault(panelType);

        if (panel == null)
        {
            //如果没找到，则得到相应的Panel的实例化路径
            string path = m_panelPathDict.GetValueOrDefault(panelType);
            //使用留在Resource文件夹里的prefab,动态实例化预制体
            GameObject instPanel = (GameObject)GameObject.Instantiate(Resources.Load(path));
            //设置实例化UI的父节点
            instPanel.transform.SetParent(CanvasTransform, false);

            BasePanel basePanel = instPanel.GetComponent<BasePanel>();
            m_panels.Add(panelType, basePanel);
            return instPanel.GetComponent<BasePanel>();
        }
        else {
            return panel;
        }
    }

    /// <summary>
    /// Searches from the top of the stack down and returns the first panel of that type, or null.
    /// </summary>
    public BasePanel CurrentPanel(UIPanelType panelType) {
        if (m_currentPanelStack.Count > 0)
        {
            foreach (var item in m_currentPanelStack)
            {
                if (item.GetPanelType() == panelType)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Reads only the cache, so a type never entered gives null and is not instantiated.
    /// </summary>
    public BasePanel GetPanelByType(UIPanelType type) {
        if (m_panels == null) {
            m_panels = new Dictionary<UIPanelType, BasePanel>();
        }
        BasePanel panel = m_panels.GetValueOrDefault(type);
        if (panel!=null)
        {
            return panel;
        }
        return null;
    }

    //Panel设置为disable
    public void SetPanelDisable(UIPanelType type) {
        // The type must already be cached and its root must carry a CanvasGroup; otherwise this
        // line throws.
        m_panels[type].GetComponent<CanvasGroup>().interactable = false;
    }

    //Panel设置为enable
    public void SetPanelEnable(UIPanelType type) {
        m_panels[type].GetComponent<CanvasGroup>().interactable = true;
    }

    /// <summary>
    /// 解析UIPanelType.json 界面类型Json串
    /// </summary>
    private void ParseUIPanelTypeJson()
    {
        //动态的初始化UI面板集合
        m_panelPathDict = new Dictionary<UIPanelType, string>();

        // Expects an object whose infoList holds entries with panelTypeString and path; a type
        // listed twice makes Add throw.
        TextAsset ta = Resources.Load<TextAsset>("UIPanelType");

        UIPanelTypeJson jsonObject = JsonUtility.FromJson<UIPanelTypeJson>(ta.text);

        //解析Json对象，初始化集合
        foreach (var item in jsonObject.infoList)
        {
            m_panelPathDict.Add(item.panelType, item.path);
        }
    }

    public BasePanel CurrentPanel() {
        if (m_currentPanelStack.Count > 0)
        {
            return m_currentPanelStack.Peek();
        }
        return null;
    }

    /// <summary>
    /// JsonUtility needs a serializable class at the root, so the list is wrapped in this type.
    /// </summary>
    [System.Serializable]
    private class UIPanelTypeJson
    {
        public List<UIPanelInfo> infoList;
    }
}

/// <summary>
/// 单个UIPanel的信息类
/// </summary>
[System.Serializable]
public class UIPanelInfo : ISerializationCallbackReceiver
{
    /// <summary>
    /// panelType is not read from JSON; OnAfterDeserialize fills it by parsing panelTypeString with
    /// Enum.Parse, which throws for a name not in UIPanelType.
    /// </summary>
    [System.NonSerialized]
	public UIPanelType panelType;  //类型  

    public string panelTypeString;

    public string path;      //路径

    public void OnAfterDeserialize()
    {
        panelType = (UIPanelType) System.Enum.Parse(typeof(UIPanelType), panelTypeString);
    }

    public void OnBeforeSerialize()
    {
    }
}
