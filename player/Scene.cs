// Does Unity's part of loading the main scene: the objects the code finds by name or is wired to, with
// their inspector values. Every root is built inactive and activated at the end, as a loaded scene wakes.
using System.Collections.Generic;
using CalbeTor;
using UnityEngine;
using UnityEngine.UI;

static class MainScene
{
    // The project's layer table (TutorialBall and the throw name layers 8-11).
    public const int HoopLayer = 8, FrontBallLayer = 9, BallLayer = 11;

    public static void Build()
    {
        var names = new string[32];
        new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.CopyTo(names, 0);
        names[HoopLayer] = "Hoop";
        names[FrontBallLayer] = "FrontBall";
        names[BallLayer] = "Ball";
        LayerMask.SetLayerNames(names);
        var roots = new List<GameObject>();
        GameObject Root(string name) { var go = Make.Go(name, null, false); roots.Add(go); return go; }

        // 750x1334 design: AdaptScreen's orthographic size for that aspect.
        var cameraGo = Root("Main Camera");
        cameraGo.tag = "MainCamera";
        cameraGo.transform.position = new Vector3(0f, 0f, -10f);
        var camera = cameraGo.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 10f;
        var listener = cameraGo.AddComponent<AudioListener>();

        Root("Background").AddComponent<SpriteRenderer>();
        var bg = Root("BG0");
        var crazy = bg.AddComponent<CrazyBG>();
        crazy.crazyRolling = new GameObject[3];
        for (int i = 0; i < 3; i++) crazy.crazyRolling[i] = Make.Add<SpriteRenderer>("Rolling" + i, bg.transform, false).gameObject;
        using (Engine.Assets())
        {
            crazy.scrollPrefab = Make.Add<SpriteRenderer>("Scroll", null).gameObject;
            crazy.scrollPrefab.AddComponent<ScrollBlockMove>();
        }

        var canvas = Root("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        Make.Go("UIPanels", canvas.transform);
        var popText = Make.Add<Text>("PopText", canvas.transform, false);
        var pop = popText.gameObject.AddComponent<PopText>();
        pop.text = popText;
        var mask = Make.Add<Image>("Mask", canvas.transform, false);
        var loading = Make.Go("Loading", canvas.transform, false);
        Make.Add<Text>("LogShowText", canvas.transform);
        Make.Add<BuildDate>("BuildDate", canvas.transform);
        var logBtn = Make.Add<Button>("LogBtn", canvas.transform);
        var evmetec = Root("EvmetecUI");
        evmetec.AddComponent<Canvas>();
        Make.Add<Text>("AdBreakText", Make.Go("AdBreak", evmetec.transform, false).transform);

        var audio = Root("AudioManager");
        var voice = audio.AddComponent<VoiceManager>();
        voice.bgAudioSource = audio.AddComponent<AudioSource>();
        voice.normalAudioSource = audio.AddComponent<AudioSource>();
        voice.hollowAS = audio.AddComponent<AudioSource>();
        voice.clipAS = audio.AddComponent<AudioSource>();
        voice.audioListener = listener;
        voice.handAudio = new AudioClip[5];
        for (int i = 0; i < 5; i++) voice.handAudio[i] = Clip(voice.Sound_Clip[i]);
        voice.bounceAudio = Clip(voice.Sound_Bounce);
        voice.hollowAudio = Clip(voice.Sound_Hollow);
        voice.btnAudio = Clip(voice.Sound_Button);
        voice.hit = Clip(voice.Sound_Hitbasket);
        voice.shotAudio = Clip(voice.Sound_Shot);
        voice.starAudio = Clip(voice.Sound_Star);
        voice.overAudio = Clip(voice.Sound_Over);

        // The ball pool (Config.MaxBallCount) and the floating score labels.
        var facadeGo = Root("GameFacade");
        var facade = facadeGo.AddComponent<GameFacade>();
        facadeGo.AddComponent<GameManager>();
        facade.balls = Pool(Root("Balls"), Prefabs.Ball, "Ball", Config.MaxBallCount);
        facade.scroes = Pool(Root("Scores"), Prefabs.ScoreText, "ScoreLabel", 10);
        facade.starPos = Make.Go("StarPos", facadeGo.transform, new Vector3(-3.7f, 8.6f, 0f)).transform;
        facade.mainCamera = cameraGo;
        facade.cameras = new List<GameObject>();
        facade.mask = mask.transform;
        facade.popText = pop;
        facade.logBtn = logBtn;
        facade.testMode = false;
        facade.gameSpeed = 1.8f;

        Root("ApplicationMonitor").AddComponent<ApplicationMonitor>();
        Root("InterTiming").AddComponent<InterTiming>();
        var video = Root("VideoAD").AddComponent<VideoAD>();
        video.Loading = loading;
        var buyUI = Root("BuyUICallback").AddComponent<BuyUICallback>();
        buyUI.Loading = loading;
        buyUI.popUp = Make.Add<Text>("Text", Make.Go("TipPopUp", canvas.transform, false).transform);
        Root("ZenConfigRequest").AddComponent<ZenConfigRequest>();
        Root("ZenAdRequest").AddComponent<ZenAdRequest>();
        Root("AdRequestTimer").AddComponent<AdRequestTimer>();
        Root("Leaderboard").AddComponent<Leaderboard>();
        var reset = Root("ResetAD").AddComponent<ResetAD>();
        Make.Click(logBtn, reset.AdLogSwitch);

        foreach (var root in roots) root.SetActive(true);
    }

    static AudioClip Clip(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }

    // A pool: count inactive clones of prefab under root, named name + index.
    static GameObject[] Pool(GameObject root, GameObject prefab, string name, int count)
    {
        var pool = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            pool[i] = Object.Instantiate(prefab, root.transform);
            pool[i].name = name + i;
            pool[i].SetActive(false);
        }
        return pool;
    }
}
