/*
 * Drives the player's rolling ball on each fixed step. While playing, drag input from GL_Input
 * moves a follow target, and the ball eases toward that target. The ball is then clamped to the
 * track width and to the span between the camera's back and front walls. A second rigidbody, the
 * false body, carries the velocity used for the rolling spin and for the slide after release; it
 * is snapped back to the ball's local origin at the end of every step. Level progress (z divided
 * by the level length) triggers GL_Game.PassLevel, and in endless mode more ground is streamed as
 * the ball nears the end line. Init must run first because it caches the physics components.
 */
using UnityEngine;

//角色
public class GL_Character : Mono_Singleton_DontDestroyOnLoad<GL_Character>
{
    [GL_Name("角色出生点")]
    public Vector3 _spawnPoint;
    [GL_Name("跟随阻尼")]
    public float _followSmoothness = 0.8f;
    /// <summary>
    /// The drag target that the ball chases. Init unparents it so it moves in world space instead
    /// of being carried along by the ball.
    /// </summary>
    public Transform _followObject;
    [GL_Name("拖尾特效")]
    public GameObject _trailingEffect;
    /// <summary>
    /// Fraction of the level covered. It is set to 0 on spawn and on revive, and outside endless
    /// mode it is the value offered as the best score on death.
    /// </summary>
    [GL_Name("关卡进度")]
    public float _levelPer;

    /// <summary>
    /// Maps the length of the scaled drag to how far the target moves on that step.
    /// </summary>
    [GL_Name("鼠标移动曲线")]
    public AnimationCurve _forceCurve;
    /// <summary>
    /// Maps the distance from the ball to the target to the false body's speed.
    /// </summary>
    [GL_Name("速度限制曲线")]
    public AnimationCurve _speedCurve;

    private ECharacterState _characterState = ECharacterState.None;
    private Rigidbody _rigidbody;
    private SphereCollider _collider;
    private GL_CharacterModel _characterModel;
    /// <summary>
    /// Counts unscaled seconds after death. SetCharacterState sets it back to 0 on every state
    /// change.
    /// </summary>
    private float _timer;

    private Vector3 point1, speed1;
    private Vector3 _tempMouse;
    [GL_Name("死亡碎片")]
    public GL_CharacterDebris _debris;
    [GL_Name("假身")]
    public Rigidbody _falseBody;
    /// <summary>
    /// Endless ground streaming runs only while this is false. LoadEndlessFinish clears it.
    /// </summary>
    private bool _isLoadEndless;
    public ECharacterState CharacterState { get { return _characterState; } }

    /// <summary>
    /// Has to run before DoFixedUpdate or any state change, because both use the rigidbody and
    /// collider cached here.
    /// </summary>
    public void Init()
    {
        _rigidbody = this.gameObject.GetComponent<Rigidbody>();
        _collider = this.gameObject.GetComponent<SphereCollider>();
        _followObject.parent = null;
    }

    /// <summary>
    /// 物理计算等都放这里面，因为固定频率
    /// </summary>
    /// <param name="dt"></param>
    public void DoFixedUpdate(float dt)
    {
        if (_characterState == ECharacterState.Playing)
        {
            if (GL_Game._instance.GameMode != EGameMode.EndLess)
            {
                // For example, z 45 with a level length of 50 gives 0.9. Once the value passes 1.0
                // the level is passed and the step returns early, so that step runs no movement,
                // clamping or spin.
                _levelPer = transform.position.z / GL_Game._instance._modelData._levelLength;
                if (_levelPer > 1.0f)
                {
                    GL_Game._instance.PassLevel();
                    // The trail is hidden 0.6 s later through Invoke by method name, so
                    // HideTrailEffect must keep that exact name.
                    Invoke("HideTrailEffect", 0.6f);
                    return;
                }
            }
            else
            {
                if (_isLoadEndless == false)
                {
                    GL_SceneData._instance.GroundUpdate(transform.position.z);
                    // When the end line is less than 60 units ahead, one endless model is appended
                    // at the line, and the line moves forward by the model's length.
                    float endDis = GL_CoreData._instance._endLinePositionZ - transform.position.z;
                    if (endDis < 60.0f)
                    {
                        LoadEndless();
                    }
                }
            }
            if (GL_Input._instance._inputInfo._isMouseDown == true)
            {
                // While the mouse is held, physics velocity is zeroed, so the ball moves only
                // through the direct position writes below.
                _rigidbody.velocity = Vector3.zero;
                Vector3 mouseSpeed = CalculateMouseClickMove(GL_Input._instance._inputInfo._mouseMove);
                // Keeps the drag's direction but replaces its length with the curve's value.
                mouseSpeed = mouseSpeed.normalized * _forceCurve.Evaluate(mouseSpeed.magnitude);
                // The target also advances at camera speed, so it keeps pace with the scrolling
                // view.
                _followObject.position = _followObject.position + mouseSpeed
                    + (Vector3.forward * GL_Camera._instance._speed * dt);
                Vector3 followSpeed = _followObject.position - transform.position;
                followSpeed = followSpeed.normalized * _speedCurve.Evaluate(followSpeed.magnitude);
                // Curve speed times 9. The spin reads this velocity, and the slide after release
                // is taken from it.
                _falseBody.velocity = followSpeed * 9f;
                transform.position = GL_Tools.SmoothApproach(transform.position,
                    _followObject.position, 18f, dt);

            }
            else
            {
                if (GL_Input._instance._inputInfo._mouseMove != Vector3.zero)
                {
                    // Only the first step after release enters here. It clears the stored drag and
                    // hands half of the false body's velocity to the ball as physics velocity,
                    // which makes a short slide. Later steps skip this because the move is already
                    // zero.
                    GL_Input._instance._inputInfo._mouseMove = Vector3.zero;
                    _falseBody.velocity = _falseBody.velocity * 0.5f;
                    _rigidbody.velocity = _falseBody.velocity;
                }
                // Keeping the target on the ball makes the next press start from the ball's own
                // position.
                _followObject.position = transform.position;
            }

            Vector3 nextPos = transform.position + (GL_Camera._instance._speed * dt * Vector3.forward);
            // Example: x 4 becomes 3.3. The z bound stays 0.4 inside each camera wall, so the
            // clamp keeps the ball in view.
            nextPos.x = Mathf.Clamp(nextPos.x, -3.3f, 3.3f);
            nextPos.z = Mathf.Clamp(nextPos.z, GL_Camera._instance.BackWallZ + 0.4f, GL_Camera._instance.FrontWallZ - 0.4f);
            transform.position = nextPos;

            // Forward speed turns the ball about the world x axis and sideways speed about the y
            // axis, scaled by 120 degrees per unit of speed per second.
            Vector3 rollVelocity = _falseBody.velocity + (Vector3.forward * GL_Camera._instance._speed);
            Vector3 rollAngles = Vector3.zero;
            rollAngles.x = rollVelocity.z;
            rollAngles.y = rollVelocity.x;
            transform.Rotate(rollAngles * dt * 120f, Space.World);

        }
        else if (_characterState == ECharacterState.Dead)
        {
            // Unscaled time is used, so the 0.5 time scale set on death does not stretch the
            // one-second delay.
            _timer += Time.fixedUnscaledDeltaTime;
            if (_timer > 1.0f)
            {
                // CharacterDead moves the game state away from Playing, and that ends GL_Game's
                // calls into this method.
                GL_Game._instance.CharacterDead();
            }
        }
        // The false body is re-centred on every step in every state, so only its velocity carries
        // over between steps.
        _falseBody.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// Used while a level is being passed: only the spin runs here, driven by the physics velocity.
    /// </summary>
    public void DoFixedUpdatePass(float dt)
    {
        Vector3 rollAngles = Vector3.zero;
        rollAngles.x = _rigidbody.velocity.z;
        rollAngles.y = _rigidbody.velocity.x;
        transform.Rotate(rollAngles * dt * 120f, Space.World);
    }

    /// <summary>
    /// 更新放这，每次更新都执行
    /// </summary>
    /// <param name="dt"></param>
    public void PassUpdate(float dt)
    {
        // Moves the ball forward at camera speed on each frame during the level-pass state.
        transform.position = transform.position + GL_Camera._instance._speed * dt * Vector3.forward;
    }

    public void RefreshSpeed()
    {
        _rigidbody.velocity = Vector3.zero;
        _falseBody.velocity = Vector3.zero;
        _falseBody.transform.localPosition = Vector3.zero;
    }

    public void Collider_Dead()
    {
        // Hits count only while playing and before the level-pass state, so contacts after
        // crossing the finish do not kill the ball.
        if (_characterState == ECharacterState.Playing
            && GL_Game._instance.GameState != EGameState.PassLevel)
        {
            GL_Analytics_Logic._instance.SendLogEvent(EAnalyticsType.Death, string.Empty);
            DeadLogic();
        }
    }

    public void CharacterReviveSucceed(float dis)
    {
        // The revive position is the spawn point moved forward by dis, with negative z raised to
        // 0. Example: spawn z -5 with dis 3 gives -2, which becomes 0.
        Vector3 revivePos = _spawnPoint + Vector3.forward * dis;
        if (revivePos.z < 0.0f)
        {
            revivePos.z = 0.0f;
        }
        transform.position = revivePos;
        _followObject.position = transform.position;
        _rigidbody.velocity = Vector3.zero;
        _levelPer = 0;
        _characterModel.ShowMesh(true);
        _debris.FraReset();
        // The trail and the collider are switched on again 0.5 s later, through ShowTrailEffect.
        Invoke("ShowTrailEffect", 0.5f);
    }
    public void ShowTrailEffect()
    {
        _trailingEffect.SetActive(true);
        this._collider.enabled = true;
    }

    public void HideTrailEffect()
    {
        _trailingEffect.SetActive(false);
    }

    /// <summary>
    /// Returns early in None and Dead, so the death effects and the best-score save run once per
    /// death.
    /// </summary>
    private void DeadLogic(bool isEffect = true)
    {
        if (_characterState == ECharacterState.None) { return; }
        if (_characterState == ECharacterState.Dead) { return; }
        SetCharacterState(ECharacterState.Dead);
    }

    /// <summary>
    /// Setting the current state again does nothing. Each real change runs that state's setup once
    /// and then resets _timer.
    /// </summary>
    public void SetCharacterState(ECharacterState value)
    {
        if (value != _characterState)
        {
            _characterState = value;
            switch (value)
            {
                case ECharacterState.None:
                    break;
                case ECharacterState.Spawn:
                    transform.position = _spawnPoint;
                    _followObject.position = _spawnPoint;
                    _trailingEffect.SetActive(false);
                    // The trail is switched off at once and comes back, together with the
                    // collider, after 0.5 s.
                    Invoke("ShowTrailEffect", 0.5f);
                    _rigidbody.velocity = Vector3.zero;
                    _falseBody.velocity = Vector3.zero;
                    _falseBody.transform.localPosition = Vector3.zero;
                    _levelPer = 0;
                    _characterModel.ShowMesh(true);
                    _debris.FraReset();
                    // Restores normal speed after the 0.5 slow motion that death sets.
                    Time.timeScale = 1.0f;
                    break;
                case ECharacterState.Playing:
                    Time.timeScale = 1.0f;
                    break;
                case ECharacterState.Dead:
                    GL_SDK._instance.Vibrate(500, 1);
                    GL_Camera._instance.CameraShake();
                    _characterModel.ShowMesh(false);
                    // The debris effect receives the ball's physics velocity at the moment of
                    // death.
                    _debris.FraEffect(_rigidbody.velocity);
                    _trailingEffect.SetActive(false);

                    GL_Game._instance.PlayAudio(EAudioType.Failure);
                    // The best is offered on every death: the level progress, or in endless the
                    // metres run; only a larger value is kept.
                    GL_CoreData._instance.SetBest(GL_Game._instance.GameMode == EGameMode.EndLess ? transform.position.z : _levelPer);
                    GL_CoreData._instance.SaveData();
                    // Slow motion on death. GL_Game's revive timer counts at double rate to make
                    // up for it.
                    Time.timeScale = 0.5f;
                    break;
                default:
                    break;
            }
            _timer = 0;
        }
    }

    /// <summary>
    /// Uses exact vector equality, so this is true only while the ball still sits on the spawn
    /// point it was placed at.
    /// </summary>
    public bool isSpawnPos()
    {
        if (_spawnPoint == this.transform.position)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    private Vector3 CalculateMouseClickMove(Vector3 mouse)
    {
        // Scales the raw drag. A drag of 540 in x gives 6, and 960 in z gives 12.5.
        mouse.x = mouse.x / 1080 * 12f;
        mouse.z = mouse.z / 1920 * 25f;
        return mouse;
    }


    /// <summary>
    /// Destroys any previous model, instantiates the new skin's prefab and zeroes it under the
    /// ball, then gives the debris the skin's material.
    /// </summary>
    public void RefreshSkin(SSkinInfo info)
    {
        if (_characterModel != null)
        {
            Destroy(_characterModel.gameObject);
        }
        _characterModel = Instantiate(info._modelPrefab);
        GL_Tools.TransformMakeZero(_characterModel.transform, this.transform);

        _debris.RefreshMesh(info._material);
    }


    private void LoadEndless()
    {
        // Places the loaded piece at the current end line and pushes the line forward by that
        // piece's length.
        GL_Model_Endless modelObj = GL_SceneData._instance.LoadEndless();
        modelObj.transform.position = Vector3.forward * GL_CoreData._instance._endLinePositionZ;
        GL_CoreData._instance._endLinePositionZ += modelObj._length;
    }

    public void LoadEndlessFinish(GameObject obj)
    {
        // Clears the streaming flag, places the finished piece at the end line, and advances the
        // line by the piece's level length.
        _isLoadEndless = false;
        obj.transform.position = Vector3.forward * GL_CoreData._instance._endLinePositionZ;
        GL_ModelData data = obj.GetComponentInChildren<GL_ModelData>();
        GL_CoreData._instance._endLinePositionZ += data._levelLength;
    }
}
