/*
 * A single lazily created manager that owns one background-music AudioSource and plays short
 * effect clips loaded from Resources. The constructor finds or creates the scene object "BGM" and
 * keeps its AudioSource. IsStop and SoundValue are shared state: IsStop pauses the music and makes
 * both PlayEffect overloads do nothing, and SoundValue sets the music volume and the volume given
 * to each effect source. Effect clips are cached by resource path, so each path is loaded at most
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager 
{
    private AudioSource bgmSource;
    private bool isStop;
    /// <summary>
    /// Setting true stops the music and setting false calls Play again, which starts the current
    /// clip from its beginning. Both PlayEffect overloads also read this flag.
    /// </summary>
    public bool IsStop
    {
        get
        {
            return isStop;
        }
        set
        {
            isStop = value;
            if (isStop)
            {
                bgmSource?.Stop();
                return;
            }
            bgmSource?.Play();
        }
    }

    private float soundValue = 1;

    /// <summary>
    /// The setter applies the value to the music source at once. Effect sources only receive it
    /// when PlayEffect runs, so effects already playing keep their old volume.
    /// </summary>
    public float SoundValue
    {
        get
        {
            return soundValue;
        }
        set
        {
            soundValue = value;
            bgmSource.volume = soundValue;
        }
    }

    /// <summary>
    /// Keys are full resource paths such as "Music/gui/" plus the name. A clip that fails to load
    /// is stored as null and is not loaded again.
    /// </summary>
    public Dictionary<string, AudioClip> audioClipDic;
	public void Init()
	{

	}
    /// <summary>
    /// Reuses an existing "BGM" object if the scene has one, so repeated scene loads do not create
    /// a second music player.
    /// </summary>
    private AudioManager()
    {
        audioClipDic = new Dictionary<string, AudioClip>();
        GameObject go = GameObject.Find("BGM");
        if (go == null)
        {
            go = new GameObject("BGM");
            bgmSource = go.AddComponent<AudioSource>();
        }
        else
        {
            bgmSource = go.GetComponent<AudioSource>();
        }
    }
    private static AudioManager _instance;
    /// <summary>
    /// Created on first access. The constructor is private, so this property is the only way to get
    /// a manager.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AudioManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioName"></param>
    /// <param name="isLoop"></param>
    public void PlayBGM(string audioName, bool isLoop = true)
    {
        // Loads from "Music/" plus the name on every call with no cache, then loops the clip by
        // default.
        AudioClip audioClip = Resources.Load<AudioClip>("Music/" + audioName);
        bgmSource.clip = audioClip;
        bgmSource.loop = isLoop;
        bgmSource.Play();
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="source"></param>
    /// <param name="audioName"></param>
    /// <returns></returns>
    public AudioClip PlayEffect(AudioSource source, string audioName)
    {
        // Returns null while stopped, so the string overload can tell that nothing played.
        if (IsStop)
        {
            return null;
        }
        string path = "Music/gui/" + audioName;
        AudioClip clip = null;
        if (audioClipDic.ContainsKey(path))
        {
            clip = audioClipDic[path];
        }
        else
        {
            clip = Resources.Load<AudioClip>(path);
            audioClipDic.Add(path, clip);
        }
        // The volume is written onto the caller's source, so it stays set on that source after the
        // clip ends.
        source.volume = SoundValue;
        source.PlayOneShot(clip);
        return clip;
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName"></param>
    public void PlayEffect(string audioName)
    {
        if (isStop)
        {
            return;
        }
        // Creates a temporary carrier object at the origin for each effect and destroys it once
        // the clip's length has passed.
        GameObject go = new GameObject();
        go.transform.position = Vector3.zero;
        AudioSource source = go.AddComponent<AudioSource>();
        AudioClip clip = PlayEffect(source, audioName);
        // clip is null if IsStop changes between the two checks or the resource is missing; the
        // carrier then goes at once.
        GameObject.Destroy(go, clip != null ? clip.length : 0);
    }
}
