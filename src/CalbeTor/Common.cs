/*
 * Lazily created singleton for shared helpers: startup store setup, a search for a named child
 * under a named root, and a device-language check through Java Locale. CommonConstants holds a
 * preference key.
 */
using UnityEngine;
using DG.Tweening;
using CalbeTor;

using static UnityEngine.Debug;

namespace CalbeTor
{
public class Common
{
    private static Common commonInstance;

	public bool logOpen = false;

	public bool adTestOpen = false;

    private Common()
    {
        
    }

    public void Init()
    {
        InitStore();
    }

    public static Common instance
    {
        get
        {
            if (commonInstance == null)
            {
                commonInstance = new Common();
            }
            return commonInstance;
        }
    }

    public GameObject FindObject(string parentName,string name)
    {
        // GameObject.Find returns only active objects, so an inactive root makes this return null
        // even when the child exists.
        GameObject parent = GameObject.Find(parentName);
        if(parent != null)
        {
            // true includes inactive children. The array starts with the root itself and runs
            // depth-first, so the first object with the name wins.
            Transform[] children = parent.GetComponentsInChildren<Transform>(true);
            foreach(Transform t in children)
            {
                if(t.name == name)
                {
                    return t.gameObject;
                }
            }

            return null;
        }else
        {
            return null;
        }
        
    }
    
    public int isChineseLanguge()
    {
				string language; 
				using AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
				using AndroidJavaObject localeInstance = localeClass.CallStatic<AndroidJavaObject>("getDefault");
				using AndroidJavaObject USLocale = localeClass.GetStatic<AndroidJavaObject>("US");
				// Asking for the display language in the US locale yields its English name, so a
				// Chinese locale gives Chinese whatever the device's own language. The result is 1
				// or 0, not a bool.
				language = localeInstance.Call<string>("getDisplayLanguage",USLocale);
				if (language.Equals("Chinese") )  
				{
					return 1;
				}else {
					return 0;
				}
    }

    
    private void InitStore()
    {
        
    }
}


public class CommonConstants
{

    public const string COMMENTS_DONE = "CommentDone";
}
}
