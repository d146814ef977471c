/*
 * An asset created from the Audio/Data menu that groups the clips AudioManager wraps in Awake,
 * plus fireworks and vehicle clips.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Sound Data", menuName = "Audio/Data", order = 1)]
public class SoundData_SO : ScriptableObject
{
    [Header("Ambient sounds")]
    public AudioClip AmbientSound;

    [Header("Hold")]
    public AudioClip HoldTimeSucceeded;

    [Header("StaticVR")]
    public AudioClip PressTooHard;

    [Header("Game state")]
    public AudioClip StartGame;
    public AudioClip PauseGame;

    [Header("Session state")]
    public AudioClip FinishSession;

    [Header("Fireworks")]
    public AudioClip FireworksBirth;
    public AudioClip FireworksDeath;

    [Header("Vehicles")]
    public AudioClip Cars;
}
