/*
 * Plays background music, button, hit and effect sounds, and a sequence of hand claps through four
 * AudioSources, reached through a singleton that is looked up on first use. Start reads the saved
 * music switch, loads the crazy-mode music from Resources and fills ACS with the name fields
 * mapped to the inspector clips, so PlaySound, PlayHollowSound and PlayClip only find clips after
 * Start has run. Claps are chained: PlayClip starts a watcher coroutine that waits for the clip to
 * end, then a one-second timer that returns the sequence to the first clip, and calls made while
 * that chain is pending step through the clips. Muting goes through isVoice, while fading and
 * pausing touch only the music and clap sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 音乐播放
/// </summary>
public class VoiceManager : MonoBehaviour
{
    private static VoiceManager _instance = null;
    public static VoiceManager Instance
    {
        get
        {
            // On first access the scene is searched for a GameObject named AudioManager and its
            // component is cached; while no such object exists this returns null without caching,
            // so callers must check for null.
            if (_instance == null)
            {
                GameObject go = GameObject.Find("AudioManager");
                if (go == null)
                {
                    return null;
                }
                else
                {
                    _instance = go.GetComponent<VoiceManager>();
                }
            }
            return _instance;
        }
    }

    #region 声音文件 & 状态
    /// <summary>
    /// 拍手的声音
    /// </summary>
    public AudioClip[] handAudio;
    /// <summary>
    /// 球弹跳的声音
    /// </summary>
    public AudioClip bounceAudio;
    /// <summary>
    /// 彩蛋空心
    /// </summary>
    public AudioClip hollowAudio;
    /// <summary>
    /// 按钮
    /// </summary>
    public AudioClip btnAudio;
    /// <summary>
    /// 篮筐命中
    /// </summary>
    public AudioClip hit;
    /// <summary>
    /// 投篮
    /// </summary>
    public AudioClip shotAudio;
    /// <summary>
    /// 星星
    /// </summary>
    public AudioClip starAudio;
    /// <summary>
    /// 结束
    /// </summary>
    public AudioClip overAudio;

    public string crazyBGMs = "crazy bgm";
    public int crazyBGMIndex {
        get {
            return _crazyBGMIndex;
        }
        set {

            _crazyBGMIndex = value;
            if(_crazyBGMIndex > crazyBGMs.Length -1){
                _crazyBGMIndex = 0;
            }
        }
    }


    /// <summary>
    /// 背景音效
    /// </summary>
    public AudioSource bgAudioSource;
    /// <summary>
    /// 进球的音效
    /// </summary>
    public AudioSource normalAudioSource;
    /// <summary>
    /// 彩蛋
    /// </summary>
    public AudioSource hollowAS;
    /// <summary>
    /// 拍手的音效
    /// </summary>
    public AudioSource clipAS;
    /// <summary>
    /// 声音管理
    /// </summary>
    public AudioListener audioListener;

    /// <summary>
    /// 击掌的计数
    /// </summary>
    private Coroutine ieCountShot = null;
    /// <summary>
    /// 拍手的声音序列
    /// </summary>
    public int Sound_ClipIndex = 0;

    /// <summary>
    /// 疯狂状态的背景音乐index
    /// </summary>
    private int _crazyBGMIndex = 0;

    /// <summary>
    /// 疯狂BGM媒体资源
    /// </summary>
    private AudioClip crazyBGMAC;

    /// <summary>
    /// 声音是否开启
    /// </summary>
    public bool isVoice
    {
        get
        {
            return _isVoice;
        }
        // Assigning through this setter mutes or unmutes all four sources together; writing
        // _isVoice directly changes only the flag.
        set
        {
            _isVoice = value;
            if (value)
            {
                bgAudioSource.mute = false;
                normalAudioSource.mute = false;
                hollowAS.mute = false;
                clipAS.mute = false;
            }
            else
            {
                bgAudioSource.mute = true;
                normalAudioSource.mute = true;
                hollowAS.mute = true;
                clipAS.mute = true;
            }
        }
    }

    /// <summary>
    /// 是否开启声音
    /// </summary>
    private bool _isVoice;

    /// <summary>
    /// 声音资源文件夹
    /// </summary>
    private string AudioFolder = "Sounds/";
    /// <summary>
    /// 拍手的声音资源名
    /// </summary>
    public string[] Sound_Clip = { "handclap1Sound", "handclap2Sound", "handclap3Sound", "handclap4Sound", "handclap5Sound" };
    /// <summary>
    /// 球弹跳的声音资源名
    /// </summary>
    public string Sound_Bounce = "bounce_hit";
    /// <summary>
    /// 彩蛋的资源名
    /// </summary>
    public string Sound_Hollow = "hollow";
    /// <summary>
    /// 按钮资源名
    /// </summary>
    public string Sound_Button = "button";
    /// <summary>
    /// 命中资源名
    /// </summary>
    public string Sound_Hitbasket = "hitbasket";
    /// <summary>
    /// 投篮资源名
    /// </summary>
    public string Sound_Shot = "shot";
    /// <summary>
    /// 星星资源名
    /// </summary>
    public string Sound_Star = "star";
    /// <summary>
    /// 结束资源名
    /// </summary>
    public string Sound_Over = "over1";

    /// <summary>
    /// 音乐字典
    /// </summary>
    public Dictionary<string, AudioClip> ACS = new Dictionary<string, AudioClip>();
    #endregion

    void Start ()
	{
        // A saved switch of 0 means sound off; any other value counts as on.
        int isOpen = RecordData.GetVoice();
        if (isOpen == 0)
        {
            //默认打开应用时，音乐没有开启
            _isVoice = false;
        }
        else
        {
            _isVoice = true;
        }

        // The crazy-mode music is loaded by path from a Resources folder, not assigned in the
        // inspector; PlayBGAudio plays whatever this returns.
        crazyBGMAC = Resources.Load<AudioClip>("Sounds/crazy bgm");

        // Only the off case goes through the isVoice setter, which mutes every source; in the on
        // case the sources keep their inspector mute state.
        if (RecordData.GetVoice() == 0)
        {
            isVoice = false;
        }
        //将需要播放的音乐装入字典中
        ACS.Add(Sound_Over, overAudio);
        ACS.Add(Sound_Button, btnAudio);
        ACS.Add(Sound_Hitbasket, hit);
        ACS.Add(Sound_Shot, shotAudio);
        ACS.Add(Sound_Star, starAudio);
        ACS.Add(Sound_Hollow, hollowAudio);
        ACS.Add(Sound_Bounce, bounceAudio);
        // Each clap name is paired with the handAudio entry at the same index, so handAudio needs
        // at least as many entries as Sound_Clip (five); Dictionary.Add throws if two name fields
        // hold the same string or if Start runs twice.
        for (int i = 0; i < Sound_Clip.Length; i++)
        {
            ACS.Add(Sound_Clip[i], handAudio[i]);
        }
	}

    /// <summary>
    /// 背景音乐
    /// </summary>
	public void PlayBGAudio ()
	{
        // Volume is set back to 0.5 on every call because FadeBackground and the fade coroutine
        // leave it at 0.
        bgAudioSource.volume = 0.5f;
        PlayAudio(bgAudioSource, crazyBGMAC, true);
    }
    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    /// <param name="fadeOut">为false时渐出</param>
    public void FadeBackground(bool fadeOut = true)
    {
        // Fades only when music is playing and fadeOut is false; otherwise volume drops to 0 at
        // once and the source keeps playing silently, which is what StopBackgroundMusic gets
        // through the default argument.
        if (bgAudioSource.isPlaying && !fadeOut)
        {
            StartCoroutine(FadeOutBGMusic());
        }
        else
        {
            bgAudioSource.volume = 0;
        }
    }

    public void StopBackgroundMusic(){

        FadeBackground();
        MuteClip();
    }

    /// <summary>
    /// Lowers volume by the real frame time on each frame, so starting from the 0.5 set in
    /// PlayBGAudio the fade lasts about half a second even when Time.timeScale is 0, and then the
    /// source is stopped.
    /// </summary>
    private IEnumerator FadeOutBGMusic()
    {
        while (bgAudioSource.volume > 0)
        {
            bgAudioSource.volume -= Time.unscaledDeltaTime;
            yield return bgAudioSource.volume;
        }
        bgAudioSource.Stop();
    }
    /// <summary>
    /// 普通球的进篮筐声音
    /// </summary>
    /// <param name="clipName"></param>
    public void PlaySound (string clipName)
    {
        // All normal sounds share one source, so a new call cuts off a sound that is still
        // playing; a name that is not in ACS gives a null clip.
        PlayAudio(normalAudioSource, GetAudioClipByName(clipName));
    }
    /// <summary>
    /// 彩蛋的声音
    /// </summary>
    /// <param name="clipName"></param>
    public void PlayHollowSound (string clipName)
    {
        PlayAudio(hollowAS, GetAudioClipByName(clipName));
    }

    /// <summary>
    /// 静音鼓掌
    /// </summary>
    public void MuteClip()
    {
        // Only zeroes the volume; PlayClip sets it back to 1 on its next call.
        clipAS.volume = 0;
    }
    /// <summary>
    /// 击掌声音播放顺序时逆时
    /// </summary>
    /// <param name="clipName"></param>
    public void PlayClip (string clipName)
    {
        // A clap that arrives while another is still playing is dropped, not queued.
        if (clipAS.isPlaying)
        {
            return;
        }
        clipAS.volume = 1;
        // With no chain pending, the sequence starts from the first clip and a watcher coroutine
        // is started.
        if (ieCountShot == null)
        {
            PlayAudio(clipAS, GetAudioClipByName(Sound_Clip[0]));
            ieCountShot = StartCoroutine(IEPlaySerilizeAudio(clipAS));
        }
        else
        {
            // Within the one-second window after a clap ends, each call moves on to the next clip
            // and wraps after the fifth: five quick claps play clips 0, 1, 2, 3 and 4, and a sixth
            // plays 0 again.
            Sound_ClipIndex++;
            //如果超出范围则顺序播放
            if (Sound_ClipIndex >= 5)
            {
                Sound_ClipIndex = 0;
            }
            PlayAudio(clipAS, GetAudioClipByName(Sound_Clip[Sound_ClipIndex]));
            // The pending reset timer is stopped and a new watcher started for this clap, so the
            // sequence goes back to the first clip one second after the last clap ends.
            StopCoroutine(ieCountShot);
            ieCountShot = StartCoroutine(IEPlaySerilizeAudio(clipAS));
        }
    }

    /// <summary>
    /// 重置声音的播放顺序
    /// </summary>
    public void Reset ()
    {
        // Clears the chain so the next PlayClip starts again from the first clap clip.
        ieCountShot = null;
        Sound_ClipIndex = 0;
    }
    /// <summary>
    /// 鼓掌
    /// </summary>
    /// <param name="audio">使用的播放器</param>
    /// <returns></returns>
    private IEnumerator IEPlaySerilizeAudio(AudioSource audio)
    {
        // Polls once per frame until the clap clip finishes, then hands ieCountShot over to the
        // reset timer so PlayClip still sees a chain pending.
        while (audio.isPlaying)
        {
            yield return Time.deltaTime;
        }
        ieCountShot = StartCoroutine(IEReset(1));        
    }

    private IEnumerator IEReset (float amountTime)
    {
        // Counts down in unscaled time, so the window is one real second whatever Time.timeScale
        // is.
        while (amountTime > 0)
        {
            amountTime -= Time.unscaledDeltaTime;
            yield return amountTime;
        }
        ieCountShot = null;
        Sound_ClipIndex = 0;
    }
    /// <summary>
    /// 设置声音
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="audioClip"></param>
    /// <param name="loop"></param>
    private void PlayAudio(AudioSource audio, AudioClip audioClip, bool loop = false)
    {
        // Replaces whatever clip the source held, so a sound still playing on that source stops
        // and the new one starts from its beginning.
        audio.clip = audioClip;
        audio.loop = loop;
        audio.Play();
    }
    /// <summary>
    /// 从字典中获取数据
    /// </summary>
    /// <param name="clipName"></param>
    /// <returns></returns>
    private AudioClip GetAudioClipByName(string clipName)
    {
        // Returns null for a name that Start did not add.
        return ACS.GetValueOrDefault(clipName);
    }
    /// <summary>
    /// 设置播放器的声音
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="vol"></param>
    private void SetVolume (AudioSource audio, float vol)
    {
        audio.volume = vol;
    }

    public void PauseAll(){
        // Only music and claps are paused; sounds on normalAudioSource and hollowAS keep playing.
        bgAudioSource.Pause();
        clipAS.Pause();
    }
    public void Resume(){
        bgAudioSource.UnPause();
        clipAS.UnPause();
    }

}
