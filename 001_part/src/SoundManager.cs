/*
 * Plays every sound through one persistent object reached by the static Instance, so Awake must
 * have run before any static call. One-shot effects go to efxSource, where a name list cleared
 * every ten frames drops repeats of the same clip. Pitched effects, music and looping ambience
 * each use a fixed ring of AudioSources added to this object on first use. Music and ambience
 * slots are AmbientLoopSource records whose volume LeanTween fades, and a slot marked stopping
 * counts as free. Volumes multiply: a music slot plays at half the music setting times its scale,
 * and an ambient slot at the SFX volume times its scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public AudioSource efxSource;               //Drag a reference to the audio source which will play the sound effects.
    public static SoundManager Instance;        //Allows other scripts to call functions from SoundManager.                
    public SFX sfx;

    /// <summary>
    /// Ring of ten sources for pitched one-shots. Pitch applies to a whole source, so these stay
    /// apart from efxSource.
    /// </summary>
    AudioSource[] audioSources;
    int currentAudioSourceIndex;

    AmbientLoopSource[] ambientLoopSources;
    int currentAmbientLoopIndex;

    AmbientLoopSource[] musicLoopSources;
    int currentMusicLoopIndex;

    /// <summary>
    /// Names of non-overlapping clips started since the last clear in Update. A clip whose name is
    /// already in this list is skipped.
    /// </summary>
    List<string> clipsPlaying;

    MainThemeManager mainThemeManager;
    
    float musicVolumeScale = 1f;
    /// <summary>
    /// The music setting after halving. Every music slot's volume is this times the slot's current
    /// fade value.
    /// </summary>
    float musicVolume;

    int frames;

    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }

        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);
            // Returning keeps the duplicate from allocating its own slot arrays before Destroy
            // takes effect at the end of the frame.
            return;
        }

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

        // These sizes fix how many sounds of each kind can overlap: ten pitched effects, five
        // music tracks and ten ambient loops.
        audioSources = new AudioSource[10];
        musicLoopSources = new AmbientLoopSource[5];
        ambientLoopSources = new AmbientLoopSource[10];

        clipsPlaying = new List<string>();
    }

    /// <summary>
    /// Starts at the saved volumes.
    /// </summary>
    private void Start()
    {
        // PlayerPrefManager.Instance must already exist when this Start runs.
        SetSFXVolume(PlayerPrefManager.Instance.playerPrefData.sfxVolume);
        SetMusicVolume(PlayerPrefManager.Instance.playerPrefData.musicVolume);
    }

    private void Update() {
        
        frames++;

        // Clearing every ten frames means the same non-overlapping clip sounds at most once per
        // ten frames, about 0.17 s at 60 frames a second.
        if (frames >= 10)
        {
            clipsPlaying.Clear();
            frames = 0;
        }
    }

    /// <summary>
    /// Takes the settings' percentage, 0 to 100.
    /// </summary>
    public void SetSFXVolume(int percent)
    {
        // The float divisor keeps the fraction that integer division would drop: 80 gives 0.8.
        SetSFXVolume(percent / 100f);
    }

    public void SetMusicVolume(int percent)
    {
        SetMusicVolume(percent / 100f);
    }

    public void SetSFXVolume(float vol)
    {
        efxSource.volume = vol;

        for (int i = 0; i < ambientLoopSources.Length; i++)
        {
            if (ambientLoopSources[i] != null && ambientLoopSources[i].audioSource != null)
            {
                // Running loops are rescaled at once, but a fade still in progress overwrites this
                // value on its next update.
                ambientLoopSources[i].audioSource.volume = vol * ambientLoopSources[i].volumeScale;
            }
        }        
    }

    public void SetMusicVolume(float vol)
    {
        // Music plays at half the slider: 80 % gives 0.4, and a track with volumeScale 0.5 then
        // plays at 0.2.
        musicVolume = vol * 0.5f;

        for (int i = 0; i < musicLoopSources.Length; i++)
        {
            if (musicLoopSources[i] != null && musicLoopSources[i].audioSource != null)
            {
                musicLoopSources[i].audioSource.volume = musicVolume * musicLoopSources[i].volumeScale;
            }
        }   
    }

    public static void PlayMusicLoop(AudioClip clip, float fadeTime = 0f, float volScale = 1f, float startTime = 0f, bool allowSameTrackToOverlap = false)
    {
        Instance.StartMusic(clip, fadeTime, volScale, startTime, allowSameTrackToOverlap, true);
    }

    /// <summary>
    /// Plays a music track once, without looping.
    /// </summary>
    public static void PlayMusic(AudioClip clip, float fadeTime = 0f, float volScale = 1f, float startTime = 0f)
    {
        Instance.StartMusic(clip, fadeTime, volScale, startTime, false, false);
    }

    /// <summary>
    /// Fades out whatever music plays and plays this track once in its place.
    /// </summary>
    public static void PlayMainMusic(AudioClip clip)
    {
        // StopAllMusic marks every slot stopping, so StartMusic accepts the new clip even when the
        // same clip is the one fading out, and both sound together during the one-second
        // crossfade.
        StopAllMusic(1f);
        PlayMusic(clip, 1f);
    }

    /// <summary>
    /// Starts the next main theme of the rotation, unless some music is playing already.
    /// </summary>
    public static void PlayRandomMainThemeIfNonePlaying()
    {
        SoundManager s = Instance;
        for (int i = 0; i < s.musicLoopSources.Length; i++)
        {
            AmbientLoopSource source = s.musicLoopSources[i];
            // A slot that is playing but fading out does not count as music playing, so a theme
            // can start during another track's fade-out.
            if (source != null && source.audioSource != null && source.audioSource.isPlaying && !source.stopping) return;
        }

        if (s.mainThemeManager == null) s.mainThemeManager = new MainThemeManager(s.sfx.mainThemes);
        PlayMusic(s.mainThemeManager.GetMainTheme(), 1f);
    }

    void StartMusic(AudioClip clip, float fadeTime, float volScale, float startTime, bool allowSameTrackToOverlap, bool loop)
    {
        // clip.name is read here, so a null clip throws before anything else happens.
        Debug.Log("Play music loop " + clip.name + ", musicVolume: " + musicVolume);

        // If individual same track playing already - do not play again
        for (int i = 0; i < musicLoopSources.Length; i++)
        {
            // With overlap allowed, the clip always starts in a new slot. Otherwise it is refused
            // only while some slot plays it without fading out.
            if (musicLoopSources[i] != null && musicLoopSources[i].audioSource != null)
            {
                if (musicLoopSources[i].audioSource.clip == clip)
                {
                    if (allowSameTrackToOverlap == false)
                    {
                        if (musicLoopSources[i].audioSource.isPlaying)
                        {
                            if (musicLoopSources[i].stopping == false)
                            {
                                Debug.Log("Clip is already playing: " + clip.name);
                                return;
                            }                            
                        }
                    }
                }
            }
        }

        // The next slot in the ring is used whether or not it is playing, so a sixth track started
        // while five sound replaces the clip in the slot used five starts earlier.
        if (musicLoopSources[currentMusicLoopIndex] == null || musicLoopSources[currentMusicLoopIndex].audioSource == null)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();

            musicLoopSources[currentMusicLoopIndex] = new AmbientLoopSource();
            musicLoopSources[currentMusicLoopIndex].audioSource = audio;
        }

        musicLoopSources[currentMusicLoopIndex].audioSource.loop = loop;

        musicLoopSources[currentMusicLoopIndex].volumeScale = volScale;
        // Volume starts at zero, and the tween below raises it to volScale over fadeTime seconds.
        musicLoopSources[currentMusicLoopIndex].audioSource.volume = 0f;
        musicLoopSources[currentMusicLoopIndex].stopping = false;
        musicLoopSources[currentMusicLoopIndex].audioSource.clip = clip;
        musicLoopSources[currentMusicLoopIndex].audioSource.time = startTime;
        musicLoopSources[currentMusicLoopIndex].audioSource.Play();

        Debug.Log("Playing on music source " + currentMusicLoopIndex);

        AmbientLoopSource musicSource = musicLoopSources[currentMusicLoopIndex];

        // Cancel tween so that it doesnt overlay on the same 
        LeanTween.cancel(musicSource.tweenId);

        // Cancelling first also stops an earlier fade-out on this slot, whose completion would
        // otherwise call Stop on the clip just started.
        musicSource.tweenId = LeanTween.value(gameObject, 0f, volScale, fadeTime).setOnUpdate((float val) => {

            SetSingleMusicLoopVolume(val, musicSource);

        }).id;

        currentMusicLoopIndex++;

        if (currentMusicLoopIndex >= musicLoopSources.Length)
        {
            currentMusicLoopIndex = 0;
        }
    }

    public static void StopAllMusic(float fadeTime)
    {
        Instance.FadeOutAllMusic(fadeTime);
    }

    void FadeOutAllMusic(float fadeTime)
    {
        for (int i = 0; i < musicLoopSources.Length; i++)
        {            
            AmbientLoopSource musicSource = musicLoopSources[i];
            
            if (musicSource != null && musicSource.audioSource != null)
            {
                Debug.Log("Stopping music source " + i);

                // Cancel tween so that it doesnt overlay on the same 
                LeanTween.cancel(musicSource.tweenId);

                // Every created slot is faded, including ones already silent, and the fade starts
                // from the slot's volumeScale rather than its current volume. Stop runs only when
                // the fade completes.
                musicSource.tweenId = LeanTween.value(gameObject, musicSource.volumeScale, 0f, fadeTime).setOnUpdate((float val) => {

                    SetSingleMusicLoopVolume(val, musicSource);

                }).setOnComplete(() => {

                    musicSource.audioSource.Stop();

                }).id;

                // Set right away so StartMusic and PlayRandomMainThemeIfNonePlaying treat the slot
                // as free during the fade.
                musicSource.stopping = true;

            }
        }
    }

    void SetSingleMusicLoopVolume(float volScale, AmbientLoopSource musicSource)
    {
        if (musicSource != null && musicSource.audioSource != null)
        {
            // volScale is the tween's current value, so musicVolume 0.4 halfway through a fade to
            // 1 gives 0.2.
            musicSource.audioSource.volume = musicVolume * volScale;
        }
    }

    public static void PlayRandom(AudioClip[] clips, float volume = 1f)
    {
        PlaySingle(clips[Random.Range(0, clips.Length)], volume);
    }

    public static void PlayRandomWithPitch(AudioClip[] clips, float volume, float pitch)
    {
        PlaySingleWithPitch(clips[Random.Range(0, clips.Length)], volume, pitch);
    }

    public static void PlaySingle(AudioClip clip, float volume = 1f, bool allowOverlap = false)
    {
        Instance.PlayOneShot(clip, volume, allowOverlap);
    }

    void PlayOneShot(AudioClip clip, float volScale, bool allowOverlap)
    {
        Debug.Log("Play sfx: " + clip.name);

        // The check goes by clip name, so two different clips with the same name also block each
        // other.
        if (allowOverlap == false)
        {
            if (clipsPlaying.Contains(clip.name))
            {
                return;
            }
        }

        // PlayOneShot scales by efxSource.volume, so the SFX setting applies without extra work
        // here.
        efxSource.PlayOneShot(clip, volScale);

        if (allowOverlap == false)
        {
            clipsPlaying.Add(clip.name);
        }
    }

    public static void PlaySingleWithPitch(AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        Instance.PlayOneShotWithPitch(clip, volume, pitch);
    }

    void PlayOneShotWithPitch(AudioClip clip, float volScale, float pitch)
    {
        Debug.Log("Play sfx with pitch: " + clip.name);

        if (audioSources[currentAudioSourceIndex] == null)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();

            audioSources[currentAudioSourceIndex] = audio;
        }

        // The volume is copied when the shot starts, and SetSFXVolume does not touch these
        // sources, so a later volume change misses a pitched shot already playing.
        audioSources[currentAudioSourceIndex].volume = efxSource.volume;
        audioSources[currentAudioSourceIndex].pitch = pitch;
        audioSources[currentAudioSourceIndex].PlayOneShot(clip, volScale);

        currentAudioSourceIndex++;

        if (currentAudioSourceIndex >= audioSources.Length)
        {
            currentAudioSourceIndex = 0;
        }
    }

    /// <summary>
    /// Starts a looping effect, fading it in from silence to defaultVolume.
    /// </summary>
    public static AmbientLoopSource PlayAmbientSFXLoop(AudioClip clip, float fadeTime = 0f, float defaultVolume = 1f, float defaultTime = 0f)
    {
        return Instance.PlaySFXLoop(clip, fadeTime, defaultVolume, defaultTime);
    }

    /// <summary>
    /// Unlike music, ambient loops do not check whether the same clip is already playing, so each
    /// call starts another copy.
    /// </summary>
    public AmbientLoopSource PlaySFXLoop(AudioClip clip, float fadeTime, float volScale = 1f, float startTime = 0f)
    {
        if (ambientLoopSources[currentAmbientLoopIndex] == null || ambientLoopSources[currentAmbientLoopIndex].audioSource == null)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();

            ambientLoopSources[currentAmbientLoopIndex] = new AmbientLoopSource();
            ambientLoopSources[currentAmbientLoopIndex].audioSource = audio;
            ambientLoopSources[currentAmbientLoopIndex].audioSource.loop = true;
        }

        // Steps past slots that are playing and not fading out, for at most one lap of the ring.
        // If every slot is busy, the slot where the search ended is reused.
        int searchCount = 0;

        while (ambientLoopSources[currentAmbientLoopIndex].audioSource.isPlaying && searchCount < ambientLoopSources.Length 
            && ambientLoopSources[currentAmbientLoopIndex].stopping == false)
        {
            IncrementAmbientLoopIndex();
            searchCount++;
        }

        AmbientLoopSource ambientSource = ambientLoopSources[currentAmbientLoopIndex];

        ambientSource.stopping = false;
        ambientSource.volumeScale = volScale;
        ambientSource.audioSource.volume = 0f;
        ambientSource.audioSource.clip = clip;
        ambientSource.audioSource.time = startTime;
        ambientSource.audioSource.Play();

        // Cancelling stops a fade-out left on this slot from stopping the new loop when it
        // completes.
        LeanTween.cancel(ambientSource.tweenId);

        ambientSource.tweenId = LeanTween.value(gameObject, 0f, volScale, fadeTime).setOnUpdate((float val) => {

            SetAmbientVolume(val, ambientSource);

        }).id;

        IncrementAmbientLoopIndex();
        
        return ambientSource;
    }

    void IncrementAmbientLoopIndex()
    {
        currentAmbientLoopIndex++;

        if (currentAmbientLoopIndex >= ambientLoopSources.Length)
        {
            currentAmbientLoopIndex = 0;
        }
    }

    public static void StopSFXLoop(AmbientLoopSource sfxSource, float fadeTime = 0f)
    {
        Instance.FadeOutSFXLoop(sfxSource, fadeTime);
    }

    void FadeOutSFXLoop(AmbientLoopSource sfxSource, float fadeTime)
    {
        if (sfxSource != null)
        {
            if (sfxSource.audioSource != null)
            {
                // Marking stopping lets PlaySFXLoop reuse the slot while it is still fading out.
                sfxSource.stopping = true;

                LeanTween.cancel(sfxSource.tweenId);

                sfxSource.tweenId = LeanTween.value(gameObject, sfxSource.volumeScale, 0f, fadeTime).setOnUpdate((float val) =>
                {
                    SetAmbientVolume(val, sfxSource);

                }).setOnComplete(() =>
                {
                    sfxSource.audioSource.Stop();

                }).id;
            }
        }
    }

    public static void StopAllAmbient(float fadeTime = 0f)
    {
        for (int i = 0; i < Instance.ambientLoopSources.Length; i++)
        {
            StopSFXLoop(Instance.ambientLoopSources[i], fadeTime);
        }
    }

    public static void SetAmbientVolume(float volScale, AmbientLoopSource sfxSource)
    {
        if (sfxSource != null && sfxSource.audioSource != null)
        {
            // Reads the SFX volume on each tween update, so a fade follows volume changes made
            // during it.
            sfxSource.audioSource.volume = Instance.efxSource.volume * volScale;
        }
    }
}
