/*
 * Receives calls from the Android plugin and turns video success or failure into VideoAD reward or
 * fail handling, and a purchase's paid or unpaid answer into IAPInternal's callbacks; interstitial
 * failures and test calls are only logged.
 */
using UnityEngine;

namespace CalbeTor
{
public class AndroidPluginCallback : AndroidJavaProxy
{
	/// <summary>
	/// The Java interface name must match the plugin's interface exactly, and the method names
	/// below must match its methods, because the proxy dispatches by name.
	/// </summary>
	public AndroidPluginCallback() : base("com.mivevan.jslq.PluginCallback") { }
    public void onSuccess(string videoPath)
    {
        Debug.Log("ENTER callback onSuccess: " + videoPath);

		VideoAD.instance.RewardedVideoCallback();
    }
    public void onError(string errorMessage)
    {
        Debug.Log("ENTER callback onError: " + errorMessage);

		VideoAD.instance.RewardVideoFail();
    }

	public void onInterFail(string msg)
	{
		Debug.Log("--inter fail "+msg);
	}

	public void onBuyComplete(string productId)
	{
		IAPInternal.instance.BuyCompleteAnswer();
	}

	public void onBuyFailed(string productId)
	{
		IAPInternal.instance.BuyFailedAnswer();
	}

	public void onTest(string msg)
	{
		Debug.Log("--call back test " + msg);
	}
		
}
}
