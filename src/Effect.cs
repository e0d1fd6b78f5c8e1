/*
 * Groups every ParticleSystem and Renderer under a prefab so they can be played, paused, scaled
 * and timed as one effect. GetParticles, called from Awake and Init, collects them once, stops
 * them, records their starting sizes and works out a total duration, or -1 if any system loops.
 * Init must run before each reuse to reset the countdown and progress. The owner then drives
 * OnTimeUpdate, which counts down to Finish, and OnFrameUpdate, which moves the effect along
 * curves. Depending on finishEvent, Finish does nothing, recycles the object through
 * Manager_Character, or invokes callback.
 */
using System.Collections.Generic;
using UnityEngine;

//对一个特效预制对象的所有粒子特效, 进行初始化后进行统一的管理, 中间的细节不用关心
public class Effect : MonoBehaviour
{
    public enum FinishEvent
    {
        None,
        Destroy,
        Callback,
    }

    public bool resetRenderQueue;
    public int renderQueue = 3000;
    public bool playInTime;
    public float time;
    public FinishEvent finishEvent;
    public Callback callback;
    private List<ParticleSystem> mParticles = new List<ParticleSystem>();
    /// <summary>
    /// Parallel to mParticles. Entry i holds startSizeMultiplier, startDelayMultiplier, lengthScale
    /// and velocityScale for particle system i.
    /// </summary>
    private List<float[]> initalSizes = new List<float[]>();
    private List<Material> mMaterials = new List<Material>();
    private int mParticleCount = 0;
    /// <summary>
    /// The longest one-shot lifetime found, or -1 when any system loops.
    /// </summary>
    private float mDuration;
    private float mCurrentTime;
    /// <summary>
    /// Countdown to Finish. A negative value means no countdown is running.
    /// </summary>
    private float mDieTime = 0;
    /// <summary>
    /// While true, OnFrameUpdate skips Simulate, and Stop, Play and Pause act on the particles.
    /// When false, those three return at once and the particles are stepped by Simulate with the
    /// accumulated time.
    /// </summary>
    private bool mSelfUpdate = true;
    private bool mLoop;
    private bool mPause;
    private bool mMove;
    private Vector3 mStartPosition;
    private Vector3 mDeltaPosition;
    private AnimationCurve mYCurve;
    private AnimationCurve mZCurve;
    private float mProgress;
    private float mTotalTime;

    void Awake()
    {
        GetParticles();
    }

    void Start()
    {
    }

    public void OnFrameUpdate(float frameTime)
    {
        //记载粒子粒子系统开始到现在的时间
        if (mMove)
        {
            mProgress += frameTime;
            // Progress is clamped so the last evaluation lands exactly at curve time 1, and then
            // the movement ends.
            if (mProgress >= mTotalTime)
            {
                mProgress = mTotalTime;
                mMove = false;
            }
            float deltaY = mYCurve.Evaluate(mProgress / mTotalTime);
            float deltaZ = mZCurve.Evaluate(mProgress / mTotalTime);
            // Y follows mYCurve while X and Z both follow mZCurve. For example, from (0,0,0) to
            // (10,4,0) at half time, with the Z curve at 0.5 and the Y curve at 1, the position is
            // (5,4,0).
            transform.position = new Vector3(mStartPosition.x + mDeltaPosition.x * deltaZ, mStartPosition.y + mDeltaPosition.y * deltaY, mStartPosition.z + mDeltaPosition.z * deltaZ);
        }
        mCurrentTime += frameTime;
        if (mSelfUpdate)
            return;
        for (int i = 0; i < mParticleCount; i++)
        {
            mParticles[i].Simulate(mCurrentTime, false, false);
        }
    }

    public void OnTimeUpdate(float deltaTime)
    {
        if (mPause)
            return;
        //计算倒计时
        if (mDieTime < 0)
            return;
        mDieTime -= deltaTime;
        if (mDieTime <= 0)
        {
            Finish();
        }
    }

    //在添加到池中之前, 进行初始化
    public void Init()
    {
        GetParticles();
        // Stops the particles only if the previous countdown was still running.
        if (mDieTime > 0)
            //如果还是活动状态
            Stop();
        // For example, a system with startDelay 0.5, duration 2, startLifetime 1 and a positive
        // emission rate gives 0.5 + max(2, 1) = 2.5 s. When playInTime is set, time overrides
        // this.
        mDieTime = mDuration;
        if (playInTime)
            //指定在某一时间后死亡
            mDieTime = time;
        mProgress = 0;
        mCurrentTime = 0;
    }

    private void GetParticles()
    {
        // The collection pass runs only while no systems have been found yet. Later calls only
        // check that the lists still match.
        if (mParticleCount == 0)
        {
            //遍历所有需要特效显示的Renderers
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            {
                // Reading renderer.material gives each renderer its own material instance. The
                // list removes duplicates, and ChangeRenderQueue uses it.
                if (!mMaterials.Contains(renderer.material))
                    mMaterials.Add(renderer.material);
            }

            //初始化粒子特效
            foreach (ParticleSystem my in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (!mParticles.Contains(my))
                {
                    mParticles.Add(my);
                    my.Stop();
                    my.playOnAwake = false;
                    if (my.loop)
                    {
                        mLoop = true;
                    }
                    else
                    {
                        float modifyDuration = 0;
                        // With no continuous emission, only the delay plus one particle lifetime
                        // counts. Otherwise the longer of the emission duration and the lifetime
                        // counts.
                        if (my.emissionRate <= 0)
                        {
                            modifyDuration = my.startDelay + my.startLifetime;
                        }
                        else
                        {
                            modifyDuration = my.startDelay + Mathf.Max(my.duration, my.startLifetime);
                        }
                        if (modifyDuration > mDuration)
                            mDuration = modifyDuration;
                    }
                    // Added in the same branch as mParticles, so the indices of the two lists stay
                    // aligned. The check further down logs the object's name if they ever differ.
                    float[] initialSize = new float[4];
                    initalSizes.Add(initialSize);
                    //将InitialModule设置属性
                    var main = my.main;
                    main.playOnAwake = false;
                    Renderer emitter = my.GetComponent<Renderer>();
                    emitter.receiveShadows = false;
                    emitter.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    initialSize[0] = main.startSizeMultiplier;
                    initialSize[1] = main.startDelayMultiplier;
                    ParticleSystemRenderer renderer = my.GetComponent<ParticleSystemRenderer>();
                    if (renderer != null)
                    {
                        initialSize[2] = renderer.lengthScale;
                        initialSize[3] = renderer.velocityScale;
                        // Billboard particles get a maximum screen-relative size of at least 1.
                        if (renderer.renderMode == ParticleSystemRenderMode.Billboard && renderer.maxParticleSize < 1.0f)
                            renderer.maxParticleSize = 1;
                    }
                }
            }
            mParticleCount = mParticles.Count;
            if (mLoop)
                mDuration = -1.0f;
            if (resetRenderQueue)
                ChangeRenderQueue(renderQueue);
        }
        if (mParticleCount != initalSizes.Count)
            Debug.LogError(name);
    }

    #region 动态改变状态
    /// <summary>
    /// A scale of 0 or less leaves the transform as it is, but SetScale still multiplies the
    /// recorded sizes by it.
    /// </summary>
    public void ScaleEffect(float scale)
    {
        if (scale > 0)
        {
            transform.localScale = Vector3.one * scale;
        }
        SetScale(scale);
    }

    //设置当前特效的粒子大小
    private void SetScale(float scale)
    {
        for (int i = 0; i < mParticleCount; i++)
        {
            Material material = mParticles[i].GetComponent<Renderer>().material;
            // Custom particle shaders get the transform scale as a shader vector. Other shaders
            // are scaled through the particle modules.
            if (material.shader.name.Contains("CustomParticle"))
            {//如果使用的是自定义粒子
                //设置shader属性
                material.SetVector("_Scale", transform.localScale);
            }
            else
            {
                //设置粒子特效main模块的startSize属性
                var main = mParticles[i].main;
                // In Hierarchy mode the transform scale already applies, so startSize is changed
                // only in Local mode.
                if (main.scalingMode == ParticleSystemScalingMode.Hierarchy)
                { }
                else if (main.scalingMode == ParticleSystemScalingMode.Local)
                {
                    main.startSize = scale * initalSizes[i][0];
                }
                ParticleSystemRenderer emitterRender = mParticles[i].GetComponent<ParticleSystemRenderer>();
                //缩放粒子大小特效
                if (emitterRender != null)
                {
                    // Scaling works from the recorded initial values, so calling ScaleEffect(2)
                    // twice gives 2x, not 4x.
                    emitterRender.lengthScale = scale * initalSizes[i][2];
                    emitterRender.velocityScale = scale * initalSizes[i][3];
                }
            }
        }
    }
    #endregion


    #region 改变RenderQueue
    public void ChangeRenderQueue(int value)
    {
        int length = mMaterials.Count;
        for (int i = 0; i < length; i++)
        {
            mMaterials[i].renderQueue = value;
        }
    }
    #endregion

    #region 粒子控制
    public void Stop()
    {
        if (!mSelfUpdate)
            return;
        for (int i = 0; i < mParticleCount; i++)
        {
            mParticles[i].Stop();
        }
    }

    public void Play()
    {
        Play(1.0f);
    }

    public void Play(float speed)
    {
        if (!mSelfUpdate)
            return;
        for (int i = 0; i < mParticleCount; i++)
        {
            mParticles[i].Play();
        }
        if (mPause)
            mPause = false;
    }

    public void Pause()
    {
        if (!mSelfUpdate)
            return;
        // Also freezes the death countdown, because OnTimeUpdate returns while mPause is set. Play
        // clears it.
        mPause = true;
        for (int i = 0; i < mParticleCount; i++)
        {
            mParticles[i].Pause();
        }
    }

    public void EffectMove(Vector3 start, Vector3 end, AnimationCurve yCurve, AnimationCurve zCurve, float moveTime)
    {
        // The movement is carried out by OnFrameUpdate. Both curves are evaluated over normalized
        // time from 0 to 1, and each is scaled by the total offset.
        mMove = true;
        mStartPosition = start;
        mDeltaPosition = end - start;
        mTotalTime = moveTime;
        mProgress = 0;
        mYCurve = yCurve;
        mZCurve = zCurve;
    }
    #endregion

    public void TweenComplete()
    {
        // Ends the effect at once, without waiting for the countdown.
        Finish();
    }

    //死亡时调用
    private void Finish()
    {
        switch (finishEvent)
        {
            case FinishEvent.None:
                break;
            case FinishEvent.Destroy:
                Manager_Character.Instance.RecycleSceneObject(this.gameObject);
                break;
            case FinishEvent.Callback:
                if (callback != null)
                {
                    callback();
                }
                break;
        }
    }
}
