/*
 * Each AudioPlayOnce pairs a clip with two flags: IsAlreadyStarted, set when playback begins, and
 * IsAlreadyPlayed, set by its WaitForAudio coroutine once its AudioSource goes quiet.
 * PlayOneShotSound plays only while both flags are clear, so a sound stays silent until Refresh
 * clears them. Awake builds every pair with its own AudioSource. Update polls shared game state
 * each frame and re-arms sounds when their trigger changes or clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

/* Audio Manager ------
 * This class loops the ambient audio and plays one-shot sounds
 * for hold time, pressure, session end and start/pause game behaviours.
 */

public class AudioManager : MonoBehaviour
{
    [Header("Data base")]
    [SerializeField]
    private SoundData_SO SoundDatas;

    [Header("Game state")]
    [SerializeField]
    private AudioPlayOnce startGame;
    [SerializeField]
    private AudioSource startGame_AS;
    [SerializeField]
    private AudioPlayOnce pauseGame;
    [SerializeField]
    private AudioSource pauseGame_AS;


    [Header("Ambient")]
    [SerializeField]
    private AudioPlayOnce ambientSound;            // * Clips
    [SerializeField]
    private AudioSource ambientSound_AS;           // And AudioSource

    [Header("Session state")]
    [SerializeField]
    private AudioPlayOnce finishSession;
    [SerializeField]
    private AudioSource finishSession_AS;

    [Header("Hold Time")]
    [SerializeField]
    private AudioPlayOnce holdTimeSucceeded;
    [SerializeField]
    private AudioSource holdTimeSucceeded_AS;

    [Header("StaticVR")]
    [SerializeField]
    private AudioPlayOnce pressTooHard;
    [SerializeField]
    private AudioSource pressTooHard_AS;


    private float registredHoldTimeSucceeded;
   
    private void Awake()
    {
        // SoundDatas must be assigned before Awake. Each sound gets a separate AudioSource, so
        // WaitForAudio's isPlaying check and the volume apply to that sound alone.
        ambientSound = new AudioPlayOnce(SoundDatas.AmbientSound);
        ambientSound_AS = this.gameObject.AddComponent<AudioSource>();

        holdTimeSucceeded = new AudioPlayOnce(SoundDatas.HoldTimeSucceeded);
        holdTimeSucceeded_AS = this.gameObject.AddComponent<AudioSource>();

        pressTooHard = new AudioPlayOnce(SoundDatas.PressTooHard);
        pressTooHard_AS = this.gameObject.AddComponent<AudioSource>();

        startGame = new AudioPlayOnce(SoundDatas.StartGame);
        startGame_AS = this.gameObject.AddComponent<AudioSource>();

        pauseGame = new AudioPlayOnce(SoundDatas.PauseGame);
        pauseGame_AS = this.gameObject.AddComponent<AudioSource>();

        finishSession = new AudioPlayOnce(SoundDatas.FinishSession);
        finishSession_AS = this.gameObject.AddComponent<AudioSource>();

        this.registredHoldTimeSucceeded = 0;
    }

    private void Update()
    {
        this.PlayAmbientSound();

        // Any change in HoldTimeSucceeded triggers the cue. Refreshing first lets it play again
        // even if the previous cue has not finished, and the stored value is what detects the next
        // change.
        if (Singleton<Variables>.Instance.HoldTimeSucceeded != registredHoldTimeSucceeded)
        {
            holdTimeSucceeded.Refresh();
            this.PlayOneShotSound(this.holdTimeSucceeded_AS, this.holdTimeSucceeded);
            this.registredHoldTimeSucceeded = Singleton<Variables>.Instance.HoldTimeSucceeded;
        }

        // Polled every frame, but finishSession is never refreshed in this class, so it plays at
        // most once.
        if (Singleton<GameManager>.Instance.SessionTime.Timer.IsFinished)
        {
            this.PlayOneShotSound(this.finishSession_AS, this.finishSession);
        }

        // Only the active foot's too-high check drives the warning. When the check clears, Refresh
        // re-arms it so the next overload plays again.
        if(Singleton<GameManager>.Instance.FootDirection.CurrentFootDirection == FootDirection.LEFT)
        {
            if(Singleton<GameManager>.Instance.FeetPressure.TooHighPressureCurrentLeftFootDetectionWithConfidenceInterval())
            {
                this.PlayOneShotSound(this.pressTooHard_AS, this.pressTooHard);
            }
            else
            {
                this.pressTooHard.Refresh();
            }
        }
        else
        {
            if (Singleton<GameManager>.Instance.FeetPressure.TooHighPressureCurrentRightFootDetectionWithConfidenceInterval())
            {
                this.PlayOneShotSound(this.pressTooHard_AS, this.pressTooHard);
            }
            else
            {
                this.pressTooHard.Refresh();
            }
        }

    }

    public void PlayAmbientSound()
    {
        // Volume follows AmbientVolume every frame, while the looping clip itself is started only
        // once.
        this.ambientSound_AS.volume = Singleton<Variables>.Instance.AmbientVolume;
        if (!this.ambientSound.IsAlreadyStarted)
        {
            this.ambientSound.IsAlreadyStarted = true;
            this.ambientSound_AS.loop = true;
            this.ambientSound_AS.clip = this.ambientSound.Clip;
            this.ambientSound_AS.Play();
        }
    }
   

    /// <summary>
    /// Starting re-arms the pause cue and pausing re-arms the start cue, so each plays once per
    /// alternation.
    /// </summary>
    public void PlayStartGame()
    {
        this.PlayOneShotSound(this.startGame_AS, this.startGame);
        this.pauseGame.Refresh();
    }

    public void PlayPauseGame()
    {
        this.PlayOneShotSound(this.pauseGame_AS, this.pauseGame);
        this.startGame.Refresh();
    }

    /// <summary>
    /// Plays whatever clip is already on the AudioSource, gated only by IsAlreadyStarted.
    /// </summary>
    public void PlaySound(AudioSource audio, AudioPlayOnce sound)
    {
        if (!sound.IsAlreadyStarted)
        {
            sound.IsAlreadyStarted = true;
            audio.Play();
        }
    }

    /// <summary>
    /// PlayOneShot leaves the source's clip untouched. The wait coroutine runs on this
    /// MonoBehaviour because AudioPlayOnce is a plain class and cannot start one itself.
    /// </summary>
    public void PlayOneShotSound(AudioSource audio, AudioPlayOnce sound)
    {
        if (!(sound.IsAlreadyStarted || sound.IsAlreadyPlayed))
        { 
            sound.IsAlreadyStarted = true;
            audio.PlayOneShot(sound.Clip);
            StartCoroutine(sound.WaitForAudio(audio));
        }
    }
}

/// <summary>
/// System.Serializable lets the inspector show the clip and both flags.
/// </summary>
[System.Serializable]
public class AudioPlayOnce
{
    [SerializeField]
    private AudioClip clip;
    [SerializeField]
    private bool isAlreadyStarted;
    [SerializeField]
    private bool isAlreadyPlayed;

    public AudioPlayOnce(AudioClip clip)
    {
        this.clip = clip;
        this.isAlreadyPlayed = false;
        this.isAlreadyStarted = false;
    }

    /// <summary>
    /// Clears both flags so PlayOneShotSound will play the clip again.
    /// </summary>
    public void Refresh()
    {
        isAlreadyPlayed = false;
        isAlreadyStarted = false;
    }

    /// <summary>
    /// While the source plays, its volume is kept at SfxVolume each frame. isPlaying covers
    /// everything on that source, so overlapping one-shots extend the wait before the sound is
    /// marked played.
    /// </summary>
    public IEnumerator WaitForAudio(AudioSource sound)
    {
        while (sound.isPlaying)
        {
            sound.volume = Singleton<Variables>.Instance.SfxVolume;
            yield return null;
        }
        this.isAlreadyPlayed = true;
        sound.Stop();
    }

    public AudioClip Clip { get => this.clip;}
    public bool IsAlreadyStarted { get => this.isAlreadyStarted; set => this.isAlreadyStarted = value; }
    public bool IsAlreadyPlayed { get => this.isAlreadyPlayed; set => this.isAlreadyPlayed = value; }
}
