/*
 * Enums and callback delegates shared by the ad, purchase and leaderboard classes.
 */
namespace CalbeTor
{
    public enum CallbackType { DoubleRewardCallback, ReliveCallBack }

    /// <summary>
    /// AD_NONE comes first, so it is the enum's default value, 0.
    /// </summary>
    public enum AdType { AD_NONE, AD_ADMOB, AD_UNITY }

    public enum BannerAlign { BOTTOM_0, BOTTOM_Y_15 }

    public enum Platform { IOS }

    public delegate void VideoCallback();

    /// <summary>
    /// Timer calls this once its countdown ends, after destroying its own GameObject.
    /// </summary>
    public delegate void CompleteEvent();

    public delegate void AdBreakCallback();

    public delegate bool EnableFGInter();

    public delegate void BuyComplete();

    public delegate void BuyFailed();

    public delegate void RemoveAdSuccess();

    /// <summary>
    /// Receives whether authentication succeeded.
    /// </summary>
    public delegate void AuthenticateCallBack(bool success);
}
