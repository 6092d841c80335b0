// Does Unity's part of loading the prefabs: builds, as assets, the panels of UIPanelType.json (their views
// and button wiring) and the prefabs the code loads from Resources or is wired to, and registers them.
// Buttons that are not a panel field are named after their handler.
using System;
using System.Collections.Generic;
using Basketball;
using CalbeTor;
using Com.ZenveTro.Basketball;
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
    public static GameObject Ball, ScoreText;
    static readonly string[] ModeIcons = { "endlessmode", "timemode", "duomode", "100mode", "dabanmode" };

    public static void Register(bool ai)
    {
        using (Engine.Assets())
        {
            Sprites();
            Resources.Register("Prefabs/Star", Star());
            Resources.Register("Prefabs/GoalText", GoalText());
            Resources.Register("Prefabs/ball_q", Make.Add<SpriteRenderer>("ball_q", null).gameObject);
            Ball = BallPrefab<BallScript>();
            ScoreText = Score();
            Panel<GameStart>(GameStart);
            Panel<Game>(p => Game(p, ai));
            Panel<GameOver>(GameOver);
            Panel<Pause>(Pause);
            Panel<Setting>(Setting);
            Panel<ModeSelect>(ModeSelect);
            Panel<EnergyUp>(EnergyUp);
            Panel<Store>(Store);
            Panel<Buy>(Buy);
            Panel<StarNotEnough>(p => { Make.Click(p.transform, "OnADBtnClick", p.OnADBtnClick); Make.Click(p.transform, "OnCloseBtnClick", p.OnCloseBtnClick); });
            Panel<PPT>(p => { (p.text = Make.Add<Text>("text", p.transform)).text = "Privacy policy"; Make.Click(p.transform, "OnCloseBtnClick", p.OnCloseBtnClick); });
            Panel<Comment>(Comment);
            Panel<Continue>(Continue);
        }
    }

    // Sprite sheets the code indexes (board skins hold the animated boards at [1]).
    static void Sprites()
    {
        for (int i = 1; i <= 10; i++)
        {
            string path = "Sprites/ban/ban" + i;
            Resources.RegisterSheet(path, new[] { Resources.Load<Sprite>(path + "_0"), Resources.Load<Sprite>(path + "_1") });
        }
    }

    static void Panel<T>(Action<T> build) where T : BasePanel
    {
        var go = Make.Go(typeof(T).Name);
        go.AddComponent<CanvasGroup>();
        T panel = go.AddComponent<T>();
        build(panel);
        Make.Views(panel);
        Resources.Register("UIPanel/" + typeof(T).Name, go);
    }

    static void GameStart(GameStart p)
    {
        var t = p.transform;
        p.logo = Make.Add<Image>("logo", Make.Add<Animator>("Logo", t).transform);
        p.starText = Make.Add<Text>("starText", (p.star = Make.Go("star", t).transform));
        p.modesText = Make.Go("modesText", (p.curMode = Make.Go("curMode", t).transform)).transform;
        p.bestScoreText = Make.Add<Text>("bestScoreText", p.curMode);
        p.BestScore = Make.Add<Text>("BestScore", p.curMode);
        Make.Views(p);
        Make.Click(p.modelsBtn, p.OnModelSelectClick);
        Make.Click(p.propBtn, p.OnPropClick);
        Make.Click(p.settingBtn, p.OnSettingClick);
        Make.Click(p.storeBtn, p.OnStoreClick);
        Make.Click(p.playBtn, p.OnPlayClick);
        Make.Click(p.leftBtn, p.OnLeftBtnClick);
        Make.Click(p.rightBtn, p.OnRightClick);
        Make.Click(Make.Click(t, "OnRankClick", p.OnRankClick), () => Leaderboard.instance.ShowLeaderboard());
        Make.Click(t, "OnBtnvidio", p.OnBtnvidio);
        Make.Click(t, "OnBuyClick", p.OnBuyClick);
    }

    static void GameOver(GameOver p)
    {
        var t = p.transform;
        p.expImg = Make.Fill("expImg", t);
        Make.Add<Text>("Text", p.expImg.transform);
        Make.Views(p);
        Make.Click(p.modelsBtn, p.OnModelSelectClick);
        Make.Click(p.propBtn, p.OnPropClick);
        Make.Click(p.settingBtn, p.OnSettingClick);
        Make.Click(p.storeBtn, p.OnStoreClick);
        Make.Click(p.playBtn, p.OnPlayClick);
        Make.Click(Make.Click(t, "OnRankClick", p.OnRankClick), () => Leaderboard.instance.ShowLeaderboard());
        Make.Click(t, "OnBtnvidio", p.OnBtnvidio);
        Make.Click(t, "OnBuyClick", p.OnBuyClick);
    }

    static void Pause(Pause p)
    {
        var t = p.transform;
        p.voiceImg = Make.Add<Image>("voiceImg", Make.Click(t, "OnVolumeBtnClick", p.OnVolumeBtnClick).transform);
        Make.Click(t, "OnVoiceClick", p.OnVoiceClick);
        Make.Click(t, "OnHomeBtnClick", p.OnHomeBtnClick);
        Make.Click(t, "OnContinueClick", p.OnContinueClick);
    }

    // The SDK components sit on the buttons that call them, so IAP is found by its name.
    static void Setting(Setting p)
    {
        var t = p.transform;
        Make.Views(p);
        Make.Add<Image>("Image", p.volumeBtn.transform);
        Make.Click(p.homeBtn, p.OnHomeBtnClick);
        Make.Click(p.volumeBtn, p.OnVoiceClick);
        Make.Click(p.ppBtn, p.OnPrivacyPolicyBtnClick);
        Make.Click(p.settingTex_EN, p.OnTitleClick);
        Make.Click(p.settingTex_CN, p.OnTitleClick);
        Make.Click(t, "OnBackClick", p.OnBackClick);
        Make.Click(t, "OnNoCompleteVideoHint", p.OnNoCompleteVideoHint);
        var iap = Make.Click(t, "IAP", p.OnRemoveADClick).gameObject.AddComponent<IAP>();
        Make.Click(iap, iap.RemoveAds);
        var rate = Make.Click(t, "Rate", p.OnCommentClick).gameObject.AddComponent<Rate>();
        Make.Click(rate, rate.RateStar);
        var share = Make.Click(t, "Share", p.OnShareclick).gameObject.AddComponent<SocialShare>();
        Make.Click(share, share.Share);
        var more = Make.Click(t, "MoreGame", p.OnMoreGameClick).gameObject.AddComponent<MoreGame>();
        Make.Click(more, more.MoreGameLink);
    }

    static void ModeSelect(ModeSelect p)
    {
        Make.Views(p);
        Make.Click(p.backBtn, p.OnBackClick);
        Make.Click(p.hundredBallBtn, p.OnHundredBallClick);
        Make.Click(p.timeModelBtn, p.OnTimeModelClick);
        Make.Click(p.multiFrameBtn, p.OnMultiFrameClick);
        Make.Click(p.playBoardBtn, p.OnPlayBoardClick);
        Make.Click(p.endlessBtn, p.OnEndlessClick);
        foreach (var b in new[] { p.hundredBallBtn, p.timeModelBtn, p.multiFrameBtn, p.playBoardBtn, p.endlessBtn })
        {
            Make.Add<Text>("mode_text_Ch", b.transform);
            Make.Add<Text>("mode_text_En", b.transform);
            Make.Add<Text>("num", Make.Go("Lv_Img", b.transform).transform);
        }
        p.scores = new List<Text>();
        foreach (var name in new[] { "hundred", "time", "multi", "bounce", "endless" })
        {
            var score = Make.Add<Text>("score_" + name, p.transform);
            Make.Add<Text>("score_Ch", score.transform);
            Make.Add<Text>("score_En", score.transform);
            p.scores.Add(score);
        }
    }

    // Rows 0-4 are the modes (GameMode order), row 5 the crazy level.
    static void EnergyUp(EnergyUp p)
    {
        var t = p.transform;
        p.starText = Make.Add<Text>("starText", Make.Go("StarBar", t).transform);
        p.lvUpBtns = new List<Transform>();
        for (int i = 0; i < 6; i++)
        {
            var row = Make.Go(i < 5 ? ((GameMode)i).ToString() : "Crazy", t).transform;
            Make.Add<Text>("Lv_text", row);
            Make.Add<Text>("Text", Make.Fill("bg", Make.Go("bg_bai", Make.Go("energybar", row).transform).transform).transform);
            var crazy = Make.Go("crazy", row).transform;
            Make.Add<Text>("num_Ch", crazy);
            Make.Add<Text>("num_En", crazy);
            var right = Make.Go("Lv right", row).transform;
            var level = Make.Go("levelButton", right).transform;
            Make.Add<Text>("Text", level);
            Make.Add<Text>("Lv_text", right);
            foreach (var name in i < 5 ? new[] { "up_text" } : new[] { "up_text_CN", "up_text_EN" }) Make.Add<Text>(name, right);
            if (i < 5) Make.Click(level, p.OnLVUpBtnClick, i);
            else p.improveLvUpBtn = level.gameObject.AddComponent<Button>();
            p.lvUpBtns.Add(row);
        }
        Make.Views(p);
        Make.Click(p.backBtn, p.OnBackBtnClick);
        Make.Click(t, "OnUpClick", p.OnUpClick);
        Make.Click(t, "OnDownClick", p.OnDownClick);
        Make.Click(t, "OnBuyClick", p.OnBuyClick);
    }

    // Two pages; each skin "<kind>_<n>" (n = the skin's number) has a select button calling OnBallSelect(n)
    // / OnBoardSelect(n); skin 2 (child 1) is the video skin with an AD button.
    static void Store(Store p)
    {
        var t = p.transform;
        p.starText = Make.Add<Text>("starText", Make.Go("StarBar", t).transform);
        var ballPage = Make.Go("B-ball", t).transform;
        var boardPage = Make.Go("Ban", t).transform;
        foreach (var page in new[] { ballPage, boardPage })
        {
            foreach (var tab in new[] { "BallBtn", "BanBtn" })
            {
                var b = Make.Click(page, tab, tab == "BallBtn" ? p.OnBallClick : p.OnBoardClick).transform;
                Make.Add<Text>("Text_Ch", b);
                Make.Add<Text>("Text_En", b);
            }
        }
        p.ballGroup = Make.Add<GridLayoutGroup>("ballGroup", Make.Add<ScrollRect>("ballScrollRect", ballPage).transform);
        p.boardGroup = Make.Add<GridLayoutGroup>("boardGroup", Make.Add<ScrollRect>("boardScrollRect", boardPage).transform);
        for (int n = 1; n <= 30; n++) Skin(p.ballGroup.transform, "ball_" + n, p.OnBallSelect, n, "BallMask", "ball");
        for (int n = 1; n <= 10; n++) Skin(p.boardGroup.transform, "board_" + n, p.OnBoardSelect, n, "banMask", "lock", "ban");
        Make.Views(p);
        Make.Click(p.backBtn, p.OnBackBtnClick);
    }

    static void Skin(Transform group, string name, Action<int> select, int n, params string[] parts)
    {
        var skin = Make.Go(name, group).transform;
        var btn = Make.Go("selectBtn", skin).transform;
        Make.Click(btn, select, n);
        Make.Add<Text>("select_Text", btn);
        Make.Add<Text>("Text", Make.Go("star", btn).transform);
        Make.Go("Hook", btn);
        if (n == 2) Make.Go("AD", btn);
        Make.Add<Image>("Outline", skin);
        foreach (var part in parts) Make.Add<Image>(part, skin);
    }

    static void Buy(Buy p)
    {
        var t = p.transform;
        p.starText = Make.Add<Text>("starText", (p.star = Make.Go("star", t).transform));
        p.btns = new Transform[5];
        p.btns[0] = Make.Go("btn0", t).transform;
        Make.Add<Text>("number", p.btns[0]);
        Make.Click(p.btns[0], "movie_Btn", p.OnMoiveClick);
        UnityEngine.Events.UnityAction[] buys = { p.OnBuy1Click, p.OnBuy2Click, p.OnBuy3Click, p.OnBuy4Click };
        for (int i = 1; i < 5; i++) p.btns[i] = Make.Click(t, "OnBuy" + i + "Click", buys[i - 1]).transform;
        Make.Views(p);
        Make.Click(p.backBtn, p.OnBackClick);
    }

    static void Comment(Comment p)
    {
        Make.Views(p);
        foreach (var b in new[] { p.comment, p.noThx })
        {
            Make.Add<Text>("Text_Ch", b);
            Make.Add<Text>("Text_En", b);
        }
        Make.Click(p.comment, p.OnCommentBtnClick);
        Make.Click(p.noThx, p.OnNoThanksClick);
    }

    static void Continue(Continue p)
    {
        p.timeCircle = Make.Fill("timeCircle", p.transform);
        Make.Views(p);
        Make.Click(p.ADCrazy, p.OnAdClick);
        Make.Click(p.starCrazy, p.OnStarReliveClick);
        Make.Click(p.transform, "OnCloseBtnClick", p.OnCloseBtnClick);
    }

    // The Game panel carries the five gameplays (GameMode order) and the InputController beside them.
    static void Game(Game p, bool ai)
    {
        var t = p.transform;
        Make.Add<ParticleSystem>("dj_fire_q", Make.Go("daoju1", t).transform).gameObject.SetActive(false);
        p.modelSprite = Array.ConvertAll(ModeIcons, n => Resources.Load<Sprite>("Sprites/icon/" + n));
        p.exp = Make.Fill("exp", t);
        Make.Add<Text>("Text", p.exp.transform);
        p.crazyProcessBar = Make.Fill("crazyProcessBar", Make.Click(t, "OnCrazyBtnClick", p.OnCrazyBtnClick).transform);
        p.improveProcessBar = Make.Fill("improveProcessBar", Make.Click(t, "OnImproveBtnClick", p.OnImproveBtnClick).transform);
        p.improveLv = Make.Add<Text>("improveLv", p.improveProcessBar.transform.parent);
        var starBar = Make.Go("StarBar", t).transform;
        Make.Go("star", starBar);
        p.starText = Make.Add<Text>("starText", starBar);
        Make.Click(starBar, "OnBuyStarBtnClick", p.OnBuyStarBtnClick);
        p.restartVerify = Make.Go("restartVerify", t, false).transform;
        p.restartTitle = Make.Add<Text>("restartTitle", p.restartVerify);
        p.restart = Make.Add<Text>("restart", Make.Click(p.restartVerify, "OnRestartBtnClick", p.OnRestartBtnClick).transform);
        p.resume = Make.Add<Text>("resume", Make.Click(p.restartVerify, "OnContinueClick", p.OnContinueClick).transform);
        Make.Click(p.restartVerify, "CloseRetryGame", p.CloseRetryGame);
        p.crazyPopWin = Make.Go("crazyPopWin", t, false).transform;
        Make.Click(p.crazyPopWin, "OnCrazyPopWinOKBtnClick", p.OnCrazyPopWinOKBtnClick);
        p.improvePopWin = Make.Go("improvePopWin", t, false).transform;
        Make.Click(p.improvePopWin, "OnImprovePopWinOKBtnClick", p.OnImprovePopWinOKBtnClick);
        p.rewradPanel = Make.Go("rewradPanel", t, false).transform;
        p.timeCircle = Make.Fill("timeCircle", p.rewradPanel);
        p.numText = Make.Add<Text>("numText", p.rewradPanel);
        p.tipText = Make.Add<Text>("tipText", p.rewradPanel);
        Make.Click(p.tipText, p.OnNoThxTextClick);
        p.ADCrazy = Make.Click(p.rewradPanel, "ADCrazy", p.OnADBtnClick).transform;
        p.starCrazy = Make.Click(p.rewradPanel, "starCrazy", p.OnStarCrazyClick).transform;
        Make.Click(t, "OnPauseBtnClick", p.OnPauseBtnClick);
        Make.Click(t, "OnRefreshBtnClick", p.OnRefreshBtnClick);
        p.scorePrefab = Make.Add<TextMesh>("Score", null).gameObject;
        p.lvUpArrPrefab = Make.Add<LvUpArrow>("LvUpArrow", null).gameObject;
        p.lvUpArrPrefab.AddComponent<SpriteRenderer>();
        Make.Views(p);

        var board = Board("Board", true);
        var multi = MultiBoard();
        var bars = Make.Go("Bars");
        var bar = Make.Add<BoxCollider2D>("Bar", bars.transform);
        bar.size = new Vector2(3f, 0.4f);
        bar.transform.localPosition = new Vector3(0f, BarY, 0f);
        bar.tag = "Bar";
        p.gamePlays = ai
            ? new List<GamePlay> { GamePlay<AIEndlessGamePlay>(p, board), GamePlay<AITimeModelGamePaly>(p, board),
                GamePlay<AIMultiBoardGamePlay>(p, multi), GamePlay<AIHundredBallGamePlay>(p, board), GamePlay<AIBounceGamePlay>(p, board) }
            : new List<GamePlay> { GamePlay<EndlessGamePlay>(p, board), GamePlay<TimeModelGamePaly>(p, board),
                GamePlay<MultiBoardGamePlay>(p, multi), GamePlay<HundredBallGamePlay>(p, board), GamePlay<BounceGamePlay>(p, board) };
        Make.Set(p.gamePlays[4], "barsPrafabs", bars);
        p.gamePlays[4].boardY = HoopY;
        p.gameObject.AddComponent<InputController>();
    }

    public const float HoopY = 3.5f, BarY = 7.5f, ThrowForce = 34f;

    // Inspector values: a straight swipe up throws the ball (at y -6.1) up to the bar above the hoop (Bounce
    // mode's bar, BarY), from where it falls through the hoop at HoopY.
    static T GamePlay<T>(Game p, GameObject board) where T : GamePlay
    {
        T g = p.gameObject.AddComponent<T>();
        g.enabled = false;
        g.boardPrefabs = board;
        g.timeToLerpBoard = 1.5f;
        g.boardRightPositionToLerp = new Vector3(2.5f, HoopY, 0f);
        Make.Set(g, "m_forceThrowBall", ThrowForce);
        Make.Set(g, "m_forceTorqueBall", 5f);
        Make.Set(g, "m_maxTimeToSwipe", 0.5f);
        return g;
    }

    // A board: its sprite and animation, the hoop (rims tagged Hoop, the two snare triggers of one name,
    // "Snare 1" above "Snare 2"), the net, and the TipBoard of the Count and Time modes (background, then digits, Colon the third Text).
    public static GameObject Board(string name, bool tipBoard, Transform parent = null, float x = 0f, float y = HoopY)
    {
        var board = Make.Go(name, parent, new Vector3(x, y, 0f));
        board.AddComponent<SpriteRenderer>();
        board.AddComponent<Animation>();
        var hoop = Make.Go("hoop", board.transform).transform;
        foreach (float side in new[] { -1.1f, 1.1f }) Part<CircleCollider2D>(hoop, "rim", new Vector3(side, 0f), "Hoop", false).radius = 0.12f;
        Part<BoxCollider2D>(hoop, "Snare", Vector3.zero, "Snare 1", true).size = new Vector2(1.4f, 0.2f);
        Part<BoxCollider2D>(hoop, "Snare", new Vector3(0f, -1f), "Snare 2", true).size = new Vector2(1.4f, 0.2f);
        // One net slot per pooled ball; BallScript takes a slot while its ball falls.
        Make.Add<Cloth>("net", board.transform).sphereColliders = new ClothSphereColliderPair[Config.MaxBallCount];
        if (tipBoard)
        {
            var tip = Make.Go("TipBoard", board.transform, false).transform;
            tip.localPosition = new Vector3(0f, 2f, 0f);
            Make.Add<SpriteRenderer>("bg", tip);
            foreach (var digit in new[] { "Tens", "Ones", "Colon", "Tenths", "Hundredths" }) Make.Add<Text>(digit, tip).text = digit == "Colon" ? ":" : "0";
        }
        return board;
    }

    static T Part<T>(Transform parent, string name, Vector3 position, string tag, bool trigger) where T : Collider2D
    {
        var c = Make.Add<T>(name, parent);
        c.transform.localPosition = position;
        c.isTrigger = trigger;
        c.gameObject.tag = tag;
        c.gameObject.layer = MainScene.HoopLayer;
        return c;
    }

    // Three animated boards side by side, each a board of its own (hoop under it).
    static GameObject MultiBoard()
    {
        var root = Board("Board", false);
        root.transform.Find("hoop").gameObject.SetActive(false);
        for (int i = 0; i < 3; i++) Board("Board" + i, false, root.transform, (i - 1) * 2.6f, i == 1 ? 1f : 0f);
        return root;
    }

    // The main game's ball: tagged Ball, on the FrontBall layer until it falls, with the sphere its net uses.
    public static GameObject BallPrefab<T>() where T : MonoBehaviour
    {
        var ball = Make.Go("Ball");
        ball.tag = "Ball";
        ball.layer = MainScene.FrontBallLayer;
        var renderer = ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ball.AddComponent<CircleCollider2D>().radius = 0.6f;
        ball.AddComponent<Animation>();
        Make.Add<SphereCollider>("SphereCollider", ball.transform);
        Make.Set(ball.AddComponent<T>(), "m_spriteRenderer", renderer);
        return ball;
    }

    static GameObject Score()
    {
        var go = Make.Add<TextMesh>("ScoreText", null).gameObject;
        go.AddComponent<MeshRenderer>();
        var blur = go.AddComponent<BlurScore>();
        blur.scoreColor = Color.white;
        blur.crazyScoreColor = Color.yellow;
        return go;
    }

    static GameObject Star()
    {
        var star = Make.Add<SpriteRenderer>("Star", null).gameObject;
        var s = star.AddComponent<StarScript>();
        s.speed = 10f;
        return star;
    }

    static GameObject GoalText()
    {
        var g = Make.Add<GoalText>("GoalText", null);
        g.gameObject.AddComponent<SpriteRenderer>();
        g.goalTexts = new Sprite[5];
        for (int i = 0; i < 5; i++) g.goalTexts[i] = Resources.Load<Sprite>("Sprites/goal/goal" + i);
        return g.gameObject;
    }
}
