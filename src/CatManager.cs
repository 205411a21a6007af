/*
 * Drives the player cat: jumping, ground contact, pickups and timed power-ups, all applied to its
 * parent's Rigidbody2D and transform. The timers for speed, gravity and size live on LevelSetting.
 * Pickups set them, and Update counts them down and restores the defaults when they reach zero.
 * OnTriggerEnter2D filters trigger contacts, and TriggerEnter then acts on them by tag. Eagle and
 * cup pickups block further pickups until a 3-second coroutine or ClearAllDeBuff removes them.
 * Start needs LevelSetting.Instance and expects a parent with a Rigidbody2D and a first child that
 * serves as the gravity indicator.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class CatManager : MonoBehaviour
{
    public static CatManager Instance;

    Animator CatAnimator;
    Rigidbody2D CatRigidbody;

    LevelSetting LevelManager;
    RushGameManager rushGameManager;
    SoundManager soundManager;

    /// <summary>
    /// False while an eagle or a cup is active; during that time only EndPoint triggers get
    /// through.
    /// </summary>
    bool isCanEatThing = true;

    bool isJumping;
    /// <summary>
    /// Flips on each jump: it becomes true after a first jump, so the next jump adds half of the
    /// previous height.
    /// </summary>
    bool isSecondJumped;
    public bool GetIsEagleing { get { return isEagleing; } }
    bool isEagleing;

    float PreviousJumpHeight;

    [Sirenix.OdinInspector.BoxGroup("貓咪Animator"),SerializeField]
    private RuntimeAnimatorController CatAnimatorController;

    [Sirenix.OdinInspector.BoxGroup("貓咪Animator"),SerializeField] 
    private RuntimeAnimatorController CatCupAnimatorController;

    [Sirenix.OdinInspector.BoxGroup("貓咪本身參數"),Header("移動速度(為負)"),Range(-20f,0),SerializeField]
    private float MoveSpeed = -7.5f;
    [Sirenix.OdinInspector.BoxGroup("貓咪本身參數"),Header("重力"),Range(0f,20f),SerializeField]
    private float Gravity = 1f;
    [Sirenix.OdinInspector.BoxGroup("相關設定參數"),Header("地形跳的高度"),Range(0f,999f),SerializeField]
    private float JumpHeightToForce = 45f;
    [Sirenix.OdinInspector.BoxGroup("相關設定參數"),Header("跳板跳的高度"),Range(0f,999f),SerializeField]
    private float JumpBoardHeight = 400f;

    GameObject GravitySprite;
    GameObject EagleObj;
    public float GetMoveSpeed { get { return MoveSpeed; } set { MoveSpeed = value; } }
    public float GetGravity { get { return Gravity; } set { Gravity = value; } }

    public void GameStop()
    {
        LevelManager.isPause = true;
        LevelManager.MoveSpeed = 0;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        LevelManager = LevelSetting.Instance;
        rushGameManager = RushGameManager.instance;
        CatAnimator = gameObject.GetComponent<Animator>();
        CatAnimator.runtimeAnimatorController = CatAnimatorController;
        CatRigidbody = gameObject.transform.parent.GetComponent<Rigidbody2D>();
        GravitySprite = transform.GetChild(0).gameObject;

        ResetGravity();
        ResetMoveSpeed();
    }

    void Update()
    {
        // While riding the eagle, the parent follows the eagle at a fixed offset instead of being
        // moved by physics.
        if (isEagleing && EagleObj != null)
            gameObject.transform.parent.position = new Vector2(EagleObj.transform.position.x - 0.3f, EagleObj.transform.position.y - 1.15f);

        // Otherwise the cat's x is pinned to -4.5, and the world scrolls past it.
        if (transform.parent.position.x != -4.5f && isEagleing == false && EagleObj == null)
            gameObject.transform.parent.position = new Vector2(-4.5f, gameObject.transform.parent.position.y);

        if (gameObject.transform.parent.position.y < 5.798749f)
            gameObject.transform.parent.position = new Vector2(gameObject.transform.parent.position.x, 5.798749f);

        // Each timer counts down in seconds, and its effect is reset once the timer reaches zero.
        // The speed reset is skipped while paused, so the 0 speed set by GameStop stays in place.
        if (LevelManager.MoveSpeedTime > 0)
            LevelManager.MoveSpeedTime -= (1 * Time.deltaTime);
        else if (LevelManager.MoveSpeedTime <= 0 && LevelManager.MoveSpeed != MoveSpeed && LevelManager.isPause == false)
            ResetMoveSpeed();

        if (LevelManager.GravityTime > 0)
            LevelManager.GravityTime -= (1 * Time.deltaTime);
        else if (LevelManager.GravityTime <= 0 && CatRigidbody.gravityScale != Gravity)
            ResetGravity();

        if (LevelManager.BiggerTime > 0)
            LevelManager.BiggerTime -= (1 * Time.deltaTime);
        else if (LevelManager.BiggerTime <= 0 && transform.parent.localScale == new Vector3(6, 6, 6))
        {
            transform.parent.DOKill();
            transform.parent.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 1f);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (isEagleing)
            return;

        if (other.gameObject.tag == "Ground")
        {
            // Landing clears the pending double-jump bonus only at a height of 6 or lower, so
            // touching higher ground keeps the bonus.
            if (gameObject.transform.position.y <= 6)
                isSecondJumped = false;
            CatAnimator.SetBool("Jump", false);
            isJumping = false;
        }
    }

    void OnTriggerEnter2D(Collider2D Target)
    {
        // The EndPoint exception lets a level finish even while an eagle or cup is blocking
        // pickups.
        if (!isCanEatThing && Target.tag != "EndPoint")
            return;

        if (LevelManager.isPause == true)
            return;

        TriggerEnter(Target);
    }

    public void CatJump(float _JumpHeight)
    {
        // Jumping is blocked while airborne and during the first 0.05 s of a Bigger effect,
        // because BiggerTime starts at 3.
        if (!isJumping && LevelManager.BiggerTime <= 2.95f)
        {
            isJumping = true;
            SoundManager.PlaySfx(SoundItem.JumpClip);
            float _NowJumpHeight = 0;
            // Example: a first jump of 2 applies a force of 2 × 45 = 90. The next jump of 2 gives
            // 2/2 + 2 = 3, applies a force of 135 and resets the toggle.
            if (isSecondJumped)
            {
                _NowJumpHeight = (PreviousJumpHeight / 2) + _JumpHeight;
                isSecondJumped = false;
            }
            else
            {
                _NowJumpHeight = _JumpHeight;
                isSecondJumped = true;
            }

            // Zeroing the velocity makes each impulse independent of the current fall speed.
            CatRigidbody.velocity = new Vector2(0, 0);
            CatRigidbody.AddForce(Vector3.up * _NowJumpHeight * JumpHeightToForce);
            CatAnimator.SetBool("Jump", true);
            PreviousJumpHeight = _NowJumpHeight;
        }
    }

    void TriggerEnter(Collider2D Target)
    {
        switch (Target.tag)
        {
            case "Score":
                SoundManager.PlaySfx(SoundItem.ScoreClip);
                ShowStarEffects(Target.gameObject);
                Target.gameObject.SetActive(false);
                LevelManager.ChangeGameScore(1);
                break;
            case "SpeedUp":
                SoundManager.PlaySfx(SoundItem.SpeedUpClip);
                Target.gameObject.SetActive(false);
                StartSpeenUp();
                break;
            case "Bigger":
                SoundManager.PlaySfx(SoundItem.BiggerClip);
                Target.gameObject.SetActive(false);
                StartBigger();
                break;
            case "GravityUp":
                SoundManager.PlaySfx(SoundItem.GravityUpClip);
                Target.gameObject.SetActive(false);
                GravitySprite.gameObject.SetActive(true);
                // Gravity is doubled for 3 seconds, and Update calls ResetGravity when GravityTime
                // runs out.
                CatRigidbody.gravityScale = Gravity * 2;
                LevelManager.GravityTime = 3;
                break;
            case "JumpBoard":
                SoundManager.PlaySfx(SoundItem.JumpBoardClip);
                Target.gameObject.SetActive(false);
                CatRigidbody.velocity = new Vector2(0, 0);
                CatRigidbody.AddForce(Vector3.up * JumpBoardHeight);
                CatAnimator.SetBool("Jump", true);
                isJumping = true;
                break;
            case "EndPoint":
                LevelManager.MoveSpeed = 0;
                Pause.Instance.GameClear();
                break;
            case "Eagle":
                SoundManager.PlaySfx(SoundItem.EagleClip);
                isJumping = true;
                isEagleing = true;
                Target.gameObject.GetComponent<Eagle>().EagleStart();
                EagleObj = Target.gameObject;

                isSecondJumped = false;
                isCanEatThing = false;
                // The scale snaps back to 1.5, which ends any Bigger effect. The cat then follows
                // the eagle until DelayEagle calls RemoveEagle.
                transform.parent.DOKill();
                transform.parent.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                StartCoroutine(DelayEagle());
                CatAnimator.SetBool("Jump", true);
                break;
            case "Cup":
                SoundManager.PlaySfx(SoundItem.CupClip);
                Target.gameObject.SetActive(false);
                isCanEatThing = false;
                // The cup state is marked by swapping the controller, and RemoveCup tests this
                // controller rather than a flag.
                CatAnimator.runtimeAnimatorController = CatCupAnimatorController;
                StartCoroutine(DelayChageCup());
                break;
            case "UFO":
                SoundManager.PlaySfx(SoundItem.UFOClip);
                Target.gameObject.GetComponent<UFO>().UFOStat();
                break;
        }
    }

    void ShowStarEffects(GameObject Target)
    {
        var _Star = Pool.Instance.GetPooledInstance();
        _Star.transform.position = new Vector2(Target.transform.position.x - 0.5f, Target.transform.position.y);
    }

    IEnumerator DelayChageCup()
    {
        yield return new WaitForSeconds(3f);
        RemoveCup();
    }

    IEnumerator DelayEagle()
    {
        yield return new WaitForSeconds(3f);
        RemoveEagle();
    }



    public void StartBigger()
    {
        isSecondJumped = false;
        // Clears the double-jump bonus. The 1 s tween to scale 6 produces the exact scale that
        // Update checks for to start shrinking.
        LevelManager.BiggerTime = 3;
        transform.parent.DOKill();
        transform.parent.DOScale(new Vector3(6f, 6f, 6f), 1f);
    }

    public void StartSpeenUp()
    {
        // The speed is doubled from the cat's base value, not from the current level speed, so a
        // second speed-up only refreshes the 1.5 s timer.
        LevelManager.MoveSpeed = MoveSpeed * 2f;
        LevelManager.MoveSpeedTime = 1.5f;
    }

    public void ClearAllDeBuff()
    {
        ResetGravity();
        RemoveCup();
        RemoveEagle();
    }

    public void ResetGravity()
    {
        CatRigidbody.gravityScale = Gravity;
        GravitySprite.gameObject.SetActive(false);
        LevelManager.GravityTime = 0;
    }

    public void ResetMoveSpeed()
    {
        LevelManager.MoveSpeed = MoveSpeed;
        LevelManager.MoveSpeedTime = 0;
    }

    public void RemoveCup()
    {
        // This early return lets ClearAllDeBuff call RemoveCup when no cup is active without
        // changing any state.
        if (CatAnimator.runtimeAnimatorController != CatCupAnimatorController)
            return;

        isCanEatThing = true;
        CatAnimator.runtimeAnimatorController = CatAnimatorController;
        // Also zeroes the Bigger timer, so Update starts shrinking on its next frame if the scale
        // is 6.
        LevelManager.BiggerTime = 0;
    }

    public void RemoveEagle()
    {
        if (isEagleing == false)
            return;

        isEagleing = false;
        isCanEatThing = true;
        // The velocity is zeroed so the cat drops from the eagle's position instead of keeping its
        // earlier motion.
        CatRigidbody.velocity = new Vector2(0, 0);
        if (EagleObj != null)
        {
            Destroy(EagleObj);
            EagleObj = null;
        }
    }
}
