/*
 * Switches music between a base track and a free-zone track, and scales a movement loop's volume
 * with snake speed. When on, SetActiveTracksSound plays exactly one music track, chosen by
 * isFreeZone, plus moveSound; when off, it stops all three. Setting isFreeZone reapplies the last
 * on/off choice, but only after SetActiveTracksSound has run once, which isInst records.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public static SoundHandler Inst;

    public AudioSource baseTrack;
    public AudioSource freeZoneTrack;
    public AudioSource moveSound;
    public float minVolumeMove = 0.2f;
    public float maxVolumeMove = 1f;

    private bool _isFreeZone;
    private bool isActiveTracks;

    // музыка уже включалась
    public bool isInst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    public bool isFreeZone
    {
        get { return _isFreeZone; }
        set
        {
            _isFreeZone = value;
            if (isInst) { SetActiveTracksSound(isActiveTracks); }
        }
    }

    public void SetActiveTracksSound(bool isActive)
    {
        isInst = true;
        isActiveTracks = isActive;
        SetActiveTrack(baseTrack, isActive && !_isFreeZone);
        SetActiveTrack(freeZoneTrack, isActive && _isFreeZone);
        SetActiveTrack(moveSound, isActive);
    }

    private void SetActiveTrack(AudioSource track, bool isActive)
    {
        // Play restarts a source that is already playing, so it is called only when the source is
        // silent.
        if (isActive && !track.isPlaying) { track.Play(); }
        if (!isActive && track.isPlaying) { track.Stop(); }
    }

    public void CheckVolumeOfSnakeSpeed(float speed)
    {
        MoveSnake snake = MoveSnake.GetSinglton;
        // InverseLerp clamps to 0..1. For example, with baseSpeedMove 5, speedLimit 15 and speed
        // 10, t is 0.5 and the volume is 0.6 with the default limits.
        moveSound.volume = Mathf.Lerp(minVolumeMove, maxVolumeMove, Mathf.InverseLerp(snake.baseSpeedMove, snake.speedLimit, speed));
    }
}
