using UnityEngine;

/// <summary>
/// 相机：carries the level forward; the ball is kept between its two walls
/// </summary>
public class GL_Camera : Mono_Singleton_DontDestroyOnLoad<GL_Camera>
{
    public float _speed;
    public Vector3 _spawnPoint;
    private float _shakeTimer;

    // The walls stand at these distances ahead of the camera's z.
    private const float BackWallOffset = 4f;
    private const float FrontWallOffset = 16f;

    public float BackWallZ { get { return transform.position.z + BackWallOffset; } }
    public float FrontWallZ { get { return transform.position.z + FrontWallOffset; } }

    public void Init()
    {
        RefreshSpawnPoint();
    }

    public void DoUpdate(float dt)
    {
        Vector3 pos = transform.position + Vector3.forward * _speed * dt;
        // A running shake moves the camera sideways until it ends.
        _shakeTimer -= dt;
        pos.x = _spawnPoint.x + (_shakeTimer > 0 ? Random.Range(-0.2f, 0.2f) : 0);
        transform.position = pos;
    }

    public void CameraShake()
    {
        _shakeTimer = 0.3f;
    }

    public void RefreshSpawnPoint()
    {
        transform.position = _spawnPoint;
    }

    public void SwitchGameMode(EGameMode mode)
    {
        switch (mode)
        {
            case EGameMode.Challenge:
                _speed = 10f;
                break;
            case EGameMode.EndLess:
                _speed = 9f;
                break;
            default:
                _speed = 8f;
                break;
        }
    }

    /// <summary>
    /// No transition effect here: it ends at once.
    /// </summary>
    public void TriggerCameraTransition()
    {
    }

    public void ReviveSucceed()
    {
        _shakeTimer = 0;
    }
}
