using UnityEngine;

/// <summary>
/// What a tail piece exposes: its owner, last position, flags, target updating and moving at a
/// speed.
/// </summary>
public interface ITailPropherty
{
    GameObject master { get; set; }
    Vector3 lastPosition { get; set; }
    bool isActive { get; set; }
    bool isMove { get; set; }

    void UpdateTarget();
    void MoveToTarget(float speed);
}
