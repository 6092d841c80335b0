/*
 * Holds shared constants: string keys for stored settings, and numbers that tune play.
 */
using UnityEngine;

public class Config
{
    #region Define
    public const string SoundState = "SoundState";
    public const string LastMode = "LastMode";
    public const string Tutorial = "Tutorial";
    public const string BestScore = "BestScore";
    /// <summary>
    /// SelectedBall and SelectedBoard are read with PlayerPrefs.GetInt to pick the ball and board
    /// sprite sheets by index.
    /// </summary>
    public const string SelectedBall = "SelectedBall";
    public const string SelectedBoard = "SelectedBoard";
    public const string FlashNum = "FlashNum";
    public const string GiftTime = "GiftTime";
    public const string rewardedVideo = "rewardedVideo";
    public const string Language = "Language";
    public const string BuffImproveTime = "BuffImproveTime";
    public const string BuffCrazyTime = "BuffCrazyTime";
    public const string CommentRequiredTimes = "CommentRequiredTimes";

    public const int InitBallNum = 15;
    public const int BackgroundMusic = 4;
    public const int HowToReset = 5;
    public const int LevelMax = 30;
    public const int MissionCoinNum = 5;
    public const int PressureOn = 1;

    public const int CrazyTimeCost300 = 300;
    public const int CrazyTimeCost500 = 500;
    public const int CrazyTimeCost200 = 200;
    public const int minUseBuffScore = 10;
    public const float TutorialBoardSpeed = 1f;
    public const int commentRequiredTimes = 9999;
    public const int DefaultDisCountPrice = 100;

    /// <summary>
    /// Once curScore reaches this, BoardAnimation starts sliding the board.
    /// </summary>
    public const int BoardMoveScore = 10;
    /// <summary>
    /// Sizes the per-ball cloth collider pair array in AIGamePlay.
    /// </summary>
    public const int MaxBallCount = 15;
    public const float BoardSpeed = 1.5f;
    /// <summary>
    /// This is the default score at which CheckSpecialMove sets GameManager.boardSpecialMove.
    /// </summary>
    public const int SpecialMoveScore = 20;
    /// <summary>
    /// Extra force flag value set by GetBounceMode. Only whether it is nonzero is checked, and
    /// the added force comes from PlayerData.BonusThrowForce.
    /// </summary>
    public const int BonusForce = 20;
    #endregion
}
