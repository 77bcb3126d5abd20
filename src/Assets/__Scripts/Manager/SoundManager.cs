/*
 * Plays background music on two channels and one-shot effects from an int-keyed clip table, with
 * each call site tied to a fixed table key. SetManagedSounds must supply the table before anything
 * plays, and Initialize sets the effect cooldown length. The on and off states arrive from
 * PlayerManager's DataInit through SetBGMSoundState and SetEffectSoundState. Update counts the
 * cooldown down each frame, and an effect plays only once the cooldown reaches zero, so a burst of
 * effects within one cooldown plays just the first. Unlike Initialize, the other static wrappers
 * dereference the instance without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource m_bgmAudioSource;                        // BGM 소리 오디오 컴포넌트
    public AudioSource m_effectAudioSource;                     // 효과적인 소리 (PlayOneShot) 오디오 컴포넌트
    public AudioSource m_bgmAudioSource2;                       // BGM 소리 오디오 컴포넌트 (채널2)

    /// <summary>
    /// Supplied by SetManagedSounds. The play methods index it directly, so a missing key throws
    /// KeyNotFoundException rather than being skipped.
    /// </summary>
    private Dictionary<int, AudioClip> m_managedSounds;         // 사용하는 소스 테이블
    int m_bgmState;                                             // BGM소리 재생 여부 (0: off, 1: on)
    int m_effectState;                                          // 이펙트 소리 재생 여부(0: off, 1: on)
    /// <summary>
    /// Remaining cooldown in seconds, counted down in Update. m_delayTime is the length that each
    /// played effect resets it to.
    /// </summary>
    float m_soundEffectDelay;                                   // 이펙트 소리 딜레이 시간
    float m_delayTime;                                          // 이펙트 소리 딜레이 시간
    
    #region Method
    
    public static void Initialize()
    {
        Singleton<SoundManager>.instance?.InternalInitialize();
    }
    /** 소리 소스 테이블 설정 */
    public static void SetManagedSounds(Dictionary<int, AudioClip> managedSounds)
    {
        Singleton<SoundManager>.instance.InternalSetManagedSounds(managedSounds);
    }

    /** BGM 소리 재생 여부를 설정 */
    public static void SetBGMSoundState(int state)
    {
        Singleton<SoundManager>.instance.InternalSetBGMSoundState(state);
    }

    /** 이펙트 소리 재생 여부를 설정 */
    public static void SetEffectSoundState(int state)
    {
        Singleton<SoundManager>.instance.InternalSetEffectSoundState(state);
    }
    public static void PlaySoundBGM()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundBGM(39);
    }
    public static void PlaySoundBGM2()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundBGM2(1);
    }
    public static void PlayEffectLobbyTitle()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(2);
    }
    public static void PlayEffectLobbyStart()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(3);
    }
    public static void PlayEffectGameStart()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(4);
    }
    public static void PlayEffectWaveClear()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(5);
    }
    public static void PlayEffectWaveFailed()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(6);
    }
    public static void PlayEffectLevelUp()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(7);
    }
    public static void PlayEffectBulletHit()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(8);
    }
    public static void PlayEffectWeaponShoot(int index)
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(index);
    }
    public static void PlayEffectWeaponHeavy024Explo()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(13);
    }
    public static void PlayEffectSkillClaymore()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(16);
    }
    public static void PlayEffectSkillFlame()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(17);
    }
    public static void PlayEffectArmoryBuyUpgrade()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(18);
    }
    public static void PlayEffectNoMoney()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(19);
    }
    public static void PlayEffectBtnTouch()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(20);
    }
    public static void PlayEffectGoldGain()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(21);
    }

    public static void PlayEffectZombieBomb()
    {
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(22);
    }

    public static void PlayEffectZombieHowl()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks keys 23 through
        // 33. The death variant below picks keys 34 through 38.
        int randomSoundEffectIndex = Random.Range(23, 34);
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(randomSoundEffectIndex);
    }
    
    public static void PlayEffectZombieDeath()
    {
        int randomSoundEffectIndex = Random.Range(34, 39);
        Singleton<SoundManager>.instance.InternalPlaySoundEffect(randomSoundEffectIndex);
    }
    #endregion Method

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    #region Update
    /// <summary>
    /// smoothDeltaTime is subtracted each frame and the result is clamped at 0, so the cooldown
    /// never goes negative.
    /// </summary>
    void Update()
    {
        m_soundEffectDelay -= Time.smoothDeltaTime;

        if (m_soundEffectDelay <= 0.0f)
        {
            m_soundEffectDelay = 0;
        }
    }
    #endregion Update
    #region Internal

    /** 소리 소스 테이블 설정 */
    void InternalSetManagedSounds(Dictionary<int, AudioClip> managedSounds)
    {
        m_managedSounds = managedSounds;
    }

    /// <summary>
    /// Sets a cooldown length of 1/20 = 0.05 s. Until this runs, m_delayTime is 0 and effects are
    /// not throttled.
    /// </summary>
    void InternalInitialize()
    {        
        m_delayTime = (1.0f / 20);
    }

    /** 등록된 BGM 사운드 재생 */
    void InternalPlaySoundBGM(int index)
    {
        // The clip is assigned even while BGM is off, so switching BGM on later through
        // SetBGMSoundState starts this clip.
        if (m_managedSounds == null)
            return;

        AudioClip playSound = m_managedSounds[index];
        if (playSound == null)
            return;

        if (m_bgmState == (int)EAudioState.m_on)
        {
            m_bgmAudioSource.Stop();
            m_bgmAudioSource.clip = playSound;
            m_bgmAudioSource.Play();
        }
        else
        {
            m_bgmAudioSource.Stop();
            m_bgmAudioSource.clip = playSound;
        }
    }

    /// <summary>
    /// Same as InternalPlaySoundBGM but on the second source, so the two channels can play at the
    /// same time.
    /// </summary>
    void InternalPlaySoundBGM2(int index)
    {
        if (m_managedSounds == null)
            return;

        AudioClip playSound = m_managedSounds[index];
        if (playSound == null)
            return;

        if (m_bgmState == (int)EAudioState.m_on)
        {
            m_bgmAudioSource2.Stop();
            m_bgmAudioSource2.clip = playSound;
            m_bgmAudioSource2.Play();
        }
        else
        {
            m_bgmAudioSource2.Stop();
            m_bgmAudioSource2.clip = playSound;
        }
    }

    /** 등록된 효과 사운드 재생 */
    void InternalPlaySoundEffect(int index)
    {
        // Drops the effect while the cooldown runs. With a 0.05 s cooldown, a second call 0.02 s
        // after the first is ignored.
        if (m_soundEffectDelay > 0)
            return;

        if (m_managedSounds == null)
            return;

        AudioClip playSound = m_managedSounds[index];
        if (playSound == null)
            return;

        // When effects are off, nothing plays and the cooldown is not started.
        if (m_effectState == (int)EAudioState.m_on)
        {
            m_effectAudioSource.PlayOneShot(playSound);
            m_soundEffectDelay = m_delayTime;
        }
    }
    /** BGM 소리 재생 여부를 설정 */
    void InternalSetBGMSoundState(int state)
    {
        // The state is stored before the table check, so it takes effect even when the table is
        // missing.
        m_bgmState = state;

        // 기존 소리 종료
        if (state == (int)EAudioState.m_on)
        {
            if (m_managedSounds == null)
                return;

            // Both channels restart only when the first one is idle. If the first is already
            // playing, the second channel is left as it is.
            if (m_bgmAudioSource.isPlaying == false)
            {
                m_bgmAudioSource.Play();
                m_bgmAudioSource2.Play();
            }
        }
        else
        {
            m_bgmAudioSource.Stop();
            m_bgmAudioSource2.Stop();
        }
    }

    /** 이펙트 소리 재생 여부를 설정 */
    void InternalSetEffectSoundState(int state)
    {
        m_effectState = state;
    }

    #endregion
}
