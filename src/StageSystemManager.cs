/*
 * Turns configured wave, line and background-theme tables into the data one stage needs: a queue
 * of zombie lines and a selected background set with its overlay color. Each line is a line number
 * plus per-slot (zombie type, hp, currency drop) tuples. Static wrappers fetch the singleton
 * instance and forward to private Internal methods, returning a fallback such as false, -1, null
 * or black when no instance exists. Callers assign the wave and line tables and run
 * GenerateBackgroundTheme before GenerateStage or GenerateTutorialStage, because both end in
 * GenerateBackground, which reads the built theme table. Consumers then dequeue lines one at a
 * time, and the bomb and gift hooks may rewrite a line's slots in place, while GenerateLook
 * separately builds the sprite tree that GetLookByType samples.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Eppy;


/// <summary>
/// 스테이지 시스템 매니저 클래스.
/// </summary>
public class StageSystemManager : Singleton<StageSystemManager> {
    /// <summary>
    /// Copied from the fourth item of the selected theme by GenerateBackground; until a background
    /// is chosen it holds default(Color), with all components zero.
    /// </summary>
    private Color    m_stageOverlayColor;
    /// <summary>
    /// Sprite tree keyed, outermost first, by behaviour type, costume type, costume variation type,
    /// state type and state variation type, ending in the frame sprites for that path. Rebuilt from
    /// scratch by GenerateLook and sampled by GetLookByType.
    /// </summary>
    private Dictionary<int,Dictionary<int,Dictionary<int,Dictionary<int,Dictionary<int,Sprite[]>>>>> m_zombieLookPropertiesContainer;
    /// <summary>
    /// Keyed by the theme keys of the table passed to GenerateBackgroundTheme; each value holds
    /// background sprites, background object sprites, the barricade sprite and the overlay color.
    /// GenerateBackground reaches it through a wave's m_stageIndex, not directly through the stage
    /// number.
    /// </summary>
    private Dictionary<int,Tuple<Sprite[],Sprite[],Sprite, Color>> m_generatedBackgroundPropertiesContainer;

    // definition of generated tuple.
    // integer : zombie line number, tuple<integer, float, long> : integer - zombie type, float - zombie hp, long - currency drop.
    private Queue<Tuple<int, Tuple<int, float, long>[]>> m_generatedStageDataContainer;

    // definition of generated background tuple.
    // tuple<sprite[], sprite[], sprite> : sprite[] - array of background sprites,
    // tuple<sprite[], sprite[], sprite> : sprite[] - array of background object sprites,
    // tuple<sprite[], sprite[], sprite> : sprite - barricade object.
    private Tuple<Sprite[], Sprite[], Sprite, Color> m_selectedBackgroundThisStage;

    public Dictionary<int, ZombieEntityParameter> zombiePropertiesContainer { get; set; }
    /// <summary>
    /// Looked up by line type for every common and boss line in GenerateZombies; a missing key
    /// makes that call return false.
    /// </summary>
    public Dictionary<int, ZombieLineProperties>  zombieLinePropertiesContainer { get; set; }
    /// <summary>
    /// Keyed by stage number; GenerateZombies and GenerateBackground both look up the same entry,
    /// and GenerateTutorialStage always uses key 1 for its background.
    /// </summary>
    public Dictionary<int, ZombieWaveProperties>  zombieWavePropertiesContainer { get; set; }
    /// <summary>
    /// Keyed by the state variation key that GetLookByType picks for the last state type; a missing
    /// key makes GetLookByType return null.
    /// </summary>
    public Dictionary<int, Tuple<ManagedFXGameObject,ManagedFXGameObject>> zombieExploBodyParticle { get; set; }
    /// <summary>
    /// Set to true only after GenerateLook has processed every look entry; GetLookByType returns
    /// null while it is false.
    /// </summary>
    public bool generated { get; set; }
    /// <summary>
    /// Written only by GenerateZombies when it leaves a non-empty queue, so tutorial stages keep
    /// the previous stage's value, and it reads 0 before any stage is built.
    /// </summary>
    public int stageClearReward { get; private set; }

    /// <summary>
    /// Set only when InternalGenerateStage finishes both the zombie and background steps; tutorial
    /// stages leave it untouched. Starting at 0 keeps InternalCanMakeBomb false before the first
    /// generated stage.
    /// </summary>
    private int m_currentStageNumber;
    /// <summary>
    /// Plain counter advanced by the increase wrapper and reset to 0 by the initialize wrapper;
    /// InternalCanMakeGift compares it to a threshold.
    /// </summary>
    private int m_countingSuccessiveClearStage = 0;

    /// <summary>
    /// 현재 스테이지 배경에 쓰이는 배경 이미지를 리턴하는 메소드.
    /// </summary>
    /// <returns>배경 이미지.</returns>
    public static Sprite[] GetSelectedBackgrounds() {
        // The ?. only guards a missing instance; m_selectedBackgroundThisStage stays null until
        // GenerateBackground succeeds, and reading Item1 from it then throws, so call this only
        // after a stage or tutorial stage has been generated.
        return Singleton<StageSystemManager>.instance?.m_selectedBackgroundThisStage.Item1;
    }

    /// <summary>
    /// 현재 스테이지 배경에 쓰이는 배경 오브젝트 이미지를 리턴하는 메소드.
    /// </summary>
    /// <returns>배경 오브젝트 이미지.</returns>
    public static Sprite[] GetSelectedBackgroundObjects() {
        // Same precondition as GetSelectedBackgrounds: a background must have been selected before
        // Item2 is read.
        return Singleton<StageSystemManager>.instance?.m_selectedBackgroundThisStage.Item2;
    }

    /// <summary>
    /// 현재 스테이지 배경에 쓰이는 바리게이트 오브젝트 이미지를 리턴하는 메소드.
    /// </summary>
    /// <returns>바리게이트 오브젝트 이미지.</returns>
    public static Sprite GetSelectedBarricadeObject() {
        // Returns the third item, which is null when the theme's barricade index had no matching
        // sprite in InternalGenerateBackgroundTheme.
        return Singleton<StageSystemManager>.instance?.m_selectedBackgroundThisStage.Item3;
    }
    
    /// <summary>
    /// 현재 스테이지 오버레이에 쓰이는 색상을 리턴하는 메소드.
    /// </summary>
    public static Color GetOverlayColor () {
        // Black is the fallback only for a missing instance; with an instance the stored color is
        // returned even if no background has been chosen yet.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            return Singleton<StageSystemManager>.instance.m_stageOverlayColor;
        }

        return Color.black;
    }
    
    /// <summary>
    /// 스테이지 클리어에 따른 연속 스테이지 클리어 정보를 줄 수 있게 갱신해주는 메소드 
    /// </summary>
    public static void IncreaseCountingSuccessiveClearStage() {
        // Does nothing when no instance exists, so the counter only moves while the manager is
        // alive.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            stageSystemManager.InternalIncreaseCountingSuccessiveClearStage ();
        }
    }
    /// <summary>
    /// 유저가 연속으로 진행하는 스테이지 카운팅을 초기화시켜주는 메소드.
    /// </summary>
    public static void InitializeCountingSuccessiveClearStage() {
        // Resetting to 0 makes CanMakeGift false again until the threshold is reached anew.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            stageSystemManager.InternalInitializeCountingSuccessiveClearStage ();
        }          
    }
    /// <summary>
    /// 연속스테이지 클리어 진행도가 일정 횟수 이상 증가하면 추가로 생성해줘야 하는 이벤트 구조의 뽑기에 
    /// 일정 이벤트를 건내줄 수 있는 메소드
    /// </summary>
    /// <returns>선물 넣기 이벤트를 건내 줄 수 있는 여부를 판단</returns>
    public static bool CanMakeGift() {
        // Stays true on every call after the counter reaches the threshold, since nothing here
        // resets it; InitializeCountingSuccessiveClearStage has to be called to start over.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            return stageSystemManager.InternalCanMakeGift ();
        }
        
        return false;
    }

    /// <summary>
    /// 3스테이지 마다 폭탄 이벤트를 건내 줄 수 있는 메소드.
    /// </summary>
    /// <returns>폭탄 하나 넣기 이벤트를 건내 줄 수 있는 여부를 판단</returns>
    public static bool CanMakeBomb() {
        // Depends on the last stage built through GenerateStage. With a constant of 3, stages 3, 6
        // and 9 qualify, stage 4 does not, and stage 0 never does.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            return stageSystemManager.InternalCanMakeBomb ();
        }
        
        return false;
    }

    /// <summary>
    /// 스테이지 클리어 시 보상 수치를 준다.
    /// </summary>
    /// <returns>스테이지 클리어 보상.</returns>
    public static int GetStageReward() {
        // -1 means no instance; 0 means no stage has yet produced a reward.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if (stageSystemManager != null) {
            return Singleton<StageSystemManager>.instance.stageClearReward;
        }
        
        return -1;
    }
    /// <summary>
    /// 스테이지 시스템 매니저인스턴스의 원하는 지점에서 폭탄 아이템을 넣어주라는 훅(이벤트 거치는 전 과정)
    /// </summary>
    /// <param name="insertOneLine">insertOneLine : 이벤트 훅을 거치는 라인들 중 가장 처음으로 나오는 레퍼런스와 원하는 지정에 넣어줄 수 있는 곳들을 배열로 받는다.</param>
    public static bool HookInsertBomb(ref Tuple<int, Tuple<int,float,long>[]> insertOneLine) {
        // Inserts the bomb type into the given line through HookInsertZombie. The array inside the
        // tuple is changed in place, so the caller's line and any other holder of the same array
        // see the new slot; the reference itself is not reassigned. Returns false when there is no
        // instance or the line number is not 1.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if(stageSystemManager != null) {
            return Singleton<StageSystemManager>.instance.HookInsertZombie (ref insertOneLine, Constants.ZOMBIE_SPECIAL_INDEX_BOMB);
        }

        return false;
    }
    /// <summary>
    /// 스테이지 시스템 매니저 인스턴스의 원하는 지점에서 선물 상자 아이템을 넣어주라는 훅 (이벤트 거치는 전 과정)
    /// </summary>
    /// <param name="insertOneLine">insertOneLine : 이벤트 훅을 거치는 라인들 중 가장 처음으로 나오는 레퍼런스와 원하는 지점에 넣어줄 수 있는 곳들을 배열로 받는다. </param>
    public static bool HookInsertGift(ref Tuple<int, Tuple<int,float,long>[]> insertOneLine) {
        // Same flow as HookInsertBomb with the gift type, so a gift and a bomb hooked into the
        // same line compete for the same type 0 slots.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if(stageSystemManager != null) {
            return Singleton<StageSystemManager>.instance.HookInsertZombie (ref insertOneLine, Constants.ZOMBIE_SPECIAL_INDEX_GIFT);
        }

        return false;
    }
    
    /// <summary>
    /// 스테이지를 생성하는 함수.
    /// </summary>
    /// <param name="stageNumber">스테이지 번호.</param>
    /// <returns>true - 생성 성공.</returns>
    public static bool GenerateStage(int stageNumber) {
        // On success the queue holds the stage's lines, the background is selected and the current
        // stage number is updated; InternalGenerateStage describes the partial state a failure
        // leaves.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if(stageSystemManager != null) {
            return stageSystemManager.InternalGenerateStage(stageNumber);
        }

        return false;
    }

    /// <summary>
    /// 배경 테마를 생성하는 함수.
    /// </summary>
    /// <param name="managedSprites">스프라이트 목록.</param>
    /// <param name="stagePropertiesContainer">배경 테마 목록.</param>
    /// <returns>true - 생성 성공</returns>
    public static bool GenerateBackgroundTheme(Dictionary<int,Sprite> managedSprites, Dictionary<int,StageBackgroundThemeProperties> stagePropertiesContainer) {
        // Must run before any stage generation, since the background lookup reads the theme table
        // this builds.
        var stageSystemManager = Singleton<StageSystemManager>.instance;
        if(stageSystemManager != null) {
            return stageSystemManager.InternalGenerateBackgroundTheme(managedSprites,stagePropertiesContainer);
        }
        
        return false;
    }

    /// <summary>
    /// -1 means no instance. The queue must already exist, so call this after a stage or tutorial
    /// stage was generated; its count drops by one with each GetOneZombieLine.
    /// </summary>
    public static int GetRemainZombieLineCount() {
        var instance = Singleton<StageSystemManager>.instance;
        if (instance != null) {
            return instance.InternalGetRemainZombieLineCount();
        }
        return -1;
    }
    
    /// <summary>
    /// Hands out lines in the order they were generated, common lines before boss lines, and
    /// returns null both for a missing instance and for an empty queue.
    /// </summary>
    public static Tuple<int, Tuple<int, float, long>[]> GetOneZombieLine() {
        var instance = Singleton<StageSystemManager>.instance;
        if (instance != null) {
            return instance.InternalGetOneZombieLine();
        }
        
        return null;
    }

    /// <summary>
    /// DontDestroyOnLoad keeps the object across scene loads, so generated looks, themes and the
    /// pending queue survive a scene change.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 좀비 룩 생성 메소드.
    /// </summary>
    /// <param name="managedSprites">스프라이트 목록.</param>
    /// <param name="zombiePropertiesContainer">좀비 정보 목록.</param>
    public void GenerateLook(Dictionary<int, Sprite> managedSprites, Dictionary<int, ZombieLookProperties> zombiePropertiesContainer) {
        // Each call discards the previous tree, so the full look table must be passed every time.
        m_zombieLookPropertiesContainer = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Sprite[]>>>>>();
        foreach (var zombiePropertiesElement in zombiePropertiesContainer) {
            var zombieProperties = zombiePropertiesElement.Value;

            Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Sprite[]>>>>     behaviourTypeDictionary = null;
            Dictionary<int, Dictionary<int, Dictionary<int, Sprite[]>>>                      zombieCostumeDictionary = null;
            Dictionary<int, Dictionary<int, Sprite[]>>                                       costumeVariationTypeDictionary = null;
            Dictionary<int, Sprite[]>                                                        stateTypeDictionary = null;
            int                                                                              behaviourTypeIndex = zombieProperties.m_behaviourType;
            // Once a level is newly created, every deeper level is new too; found then stays
            // false, the later TryGetValue calls are skipped, and each deeper child dictionary is
            // created and added directly.
            var found = m_zombieLookPropertiesContainer.TryGetValue(behaviourTypeIndex, out behaviourTypeDictionary);
            if (!found) {
                behaviourTypeDictionary = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, Sprite[]>>>>();
                m_zombieLookPropertiesContainer.Add(behaviourTypeIndex,behaviourTypeDictionary);
            }

            int costumeType = zombieProperties.m_costumeType;
            if (found) {
                found = behaviourTypeDictionary.TryGetValue(costumeType, out zombieCostumeDictionary);    
            }
            if (!found) {
                zombieCostumeDictionary = new Dictionary<int, Dictionary<int, Dictionary<int, Sprite[]>>>();
                behaviourTypeDictionary.Add(costumeType,zombieCostumeDictionary);
            }

            int costumeVariationType = zombieProperties.m_costumeVariationType;
            if (found) {
                found = zombieCostumeDictionary.TryGetValue(costumeVariationType, out costumeVariationTypeDictionary);
            }
            if (!found) {
                costumeVariationTypeDictionary = new Dictionary<int, Dictionary<int, Sprite[]>>();
                zombieCostumeDictionary.Add(costumeVariationType,costumeVariationTypeDictionary);
            }
            
            int stateType = zombieProperties.m_stateType;
            if (found) {
                found = costumeVariationTypeDictionary.TryGetValue(stateType, out stateTypeDictionary);
            }
            if (!found) {
                stateTypeDictionary = new Dictionary<int, Sprite[]>();
                costumeVariationTypeDictionary.Add(stateType, stateTypeDictionary);
            }

            // Every image index must exist in managedSprites; the dictionary indexer throws
            // KeyNotFoundException otherwise, leaving the tree partly built and generated at its
            // earlier value.
            var imageIndexArray = zombieProperties.m_imageIndexArray;
            var images = new Sprite[zombieProperties.m_imageIndexArray.Length];

            int cnt = 0;
            foreach (var index in imageIndexArray) {
                images[cnt] = managedSprites[index];
                ++cnt;
            }
            
            // Add throws if two entries share the same path down to the state variation type, so
            // each path must be unique in the input.
            stateTypeDictionary.Add(zombieProperties.m_stateVariationType,images);
        }

        generated = true;
    }

    /// <summary>
    /// 튜토리얼 단계에 필요한 스테이지를 생성해주는 메소드
    /// </summary>
    /// <param name="tutorialIndex">튜토리얼 인덱스</param>
    /// <returns>튜토리얼 스테이지를 제대로 생성했는지 판정</returns>
    public bool GenerateTutorialStage(int tutorialIndex) {
        // Every tutorial zombie uses this fixed hp and a currency drop of 0, and every line has
        // line number 1, so the bomb and gift hooks accept it. stageClearReward and
        // m_currentStageNumber are not changed here.
        var hp = 75f;
        if (tutorialIndex == 1) {
            // Six lines of eight slots mixing type 0, the value GenerateZombies uses for an empty
            // slot, with type 1.
            m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>(new Tuple<int, Tuple<int, float, long>[]>[] {
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)})
            });
        } else if (tutorialIndex == 2) {
            // The same six lines as tutorial index 1, built as separate objects.
            m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>(new Tuple<int, Tuple<int, float, long>[]>[] {
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)}),
                new Tuple<int, Tuple<int, float, long>[]>(
                    1, new[] {new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                        new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)})
            });
        } else if (tutorialIndex == 3) {
            // Six lines of eight slots mixing type 0 with type 2 instead of type 1.
            m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>();
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));
            m_generatedStageDataContainer.Enqueue(new Tuple<int, Tuple<int, float, long>[]>(
                1, new[] {
                    new Tuple<int, float, long>(2, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(2, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(0, hp, 0),
                    new Tuple<int, float, long>(0, hp, 0), new Tuple<int, float, long>(2, hp, 0)
                }));        
        } else if (tutorialIndex == 4) {
            // A single line of eight type 1 slots, placed in a queue created with capacity 1.
            var data = new Tuple<int, Tuple<int, float, long>[]>(1,
                new[] {
                    new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                    new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                    new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0),
                    new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(1, hp, 0)
                }
            );
            m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>(1);
            m_generatedStageDataContainer.Enqueue(data);
        } else if (tutorialIndex == 5) {
            // Empty slots here carry hp 0, unlike the other tutorials, while the two type 1 slots
            // use the shared hp.
            var data = new Tuple<int, Tuple<int, float, long>[]>(1, 
                new[] {
                    new Tuple<int, float, long>(0, 0, 0), new Tuple<int, float, long>(0, 0, 0),
                    new Tuple<int, float, long>(0, 0, 0), new Tuple<int, float, long>(1, hp, 0),
                    new Tuple<int, float, long>(1, hp, 0), new Tuple<int, float, long>(0, 0, 0),
                    new Tuple<int, float, long>(0, 0, 0), new Tuple<int, float, long>(0, 0, 0)
                }
            );
            // The argument is only the starting capacity; nine enqueues make the count 9. All nine
            // entries refer to the same tuple and array, so a hook that edits one dequeued line
            // changes the slots of every line still queued.
            m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>(6);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
            m_generatedStageDataContainer.Enqueue(data);
        }

        // Any other tutorialIndex leaves the queue as an earlier stage left it and still selects
        // the background. The background always comes from wave entry 1, which must exist along
        // with its theme; if it fails, false is returned with the new queue already in place.
        if (!GenerateBackground(1)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 좀비 룩 획득 함수.
    /// </summary>
    /// <param name="behaviourType">좀비 행동 타입.</param>
    /// <returns>좀비 스프라이트 튜플.</returns>
    public Tuple<Sprite[],Tuple<ManagedFXGameObject,ManagedFXGameObject>> GetLookByType(int behaviourType) {
        // Picks a random costume and costume variation for the behaviour type, then builds one
        // frame strip by taking a random variation of each state type and appending their sprites
        // in state order. Example: states {0: {0: [a, b], 1: [c]}, 1: {5: [d, e]}} can yield [a,
        // b, d, e] with explosion key 5.
        if (false == generated) {
            return null;
        }

        // The indexer throws KeyNotFoundException for a behaviour type absent from the look table.
        var costumeTypes = m_zombieLookPropertiesContainer[behaviourType].Values.ToList();
        if (costumeTypes == null) {
            return null;
        }

        // Unity's integer Random.Range excludes the maximum, so for a non-empty list the index
        // stays below Count.
        var costumeVariationTypes = costumeTypes[UnityEngine.Random.Range(0, costumeTypes.Count)].Values.ToList();
        if (costumeVariationTypes == null) {
            return null;
        }

        var stateTypes = costumeVariationTypes[UnityEngine.Random.Range(0, costumeVariationTypes.Count)].Values.ToList();
        if (stateTypes == null) {
            return null;
        }

        // The first state type in the dictionary's enumeration order seeds the list, and its
        // variation key is not used for the explosion lookup.
        var stateVariations = stateTypes[0];
        if (stateVariations == null) {
            return null;
        }

        var stateVariationImages = stateVariations.Values.ToList();
        var variationIndex = UnityEngine.Random.Range(0, stateVariationImages.Count);
        var images = new List<Sprite>(stateVariationImages[variationIndex]);
        var exploIndex = 0;
        // exploIndex ends as the key chosen for the last state type processed; with only one state
        // type it stays 0.
        for (int i = 1; i < stateTypes.Count; ++i) {
            var stateVariationTypes = stateTypes[i].Values.ToList();
            var stateVariationIndexes = stateTypes[i].Keys.ToList();

            if (stateVariationTypes == null) {
                return null;
            }
            var elementNumber = UnityEngine.Random.Range(0, stateVariationTypes.Count);
            exploIndex = stateVariationIndexes[elementNumber];
            images.AddRange(stateVariationTypes[elementNumber]);
        }
        
        Tuple<ManagedFXGameObject, ManagedFXGameObject> exploBody = null;
        // Missing explosion particles turn the whole result into null, discarding the sprites
        // gathered above.
        bool found = zombieExploBodyParticle.TryGetValue(exploIndex, out exploBody);
        if (!found) {
            return null;
        }

        return new Tuple<Sprite[], Tuple<ManagedFXGameObject,ManagedFXGameObject>>(images.ToArray(),exploBody);
    }

    /// <summary>
    /// 남은 좀비 열 개수를 내부적으로 획득
    /// </summary>
    /// <returns>좀비 열의 개수</returns>
    private int InternalGetRemainZombieLineCount() {
        // The queue must already exist; it is null before any generation and after GenerateZombies
        // ends with no lines.
        return m_generatedStageDataContainer.Count;
    }

    private Tuple<int, Tuple<int, float, long>[]> InternalGetOneZombieLine() {
        // Dequeue removes the line, so each generated line is handed out once.
        if (0 >= m_generatedStageDataContainer.Count) {
            return null; 
        }

        return m_generatedStageDataContainer.Dequeue();        
    }

    /// <summary>
    /// 배경 테마를 생성하는 메소드.
    /// </summary>
    /// <param name="managedSprites">스프라이트 목록.</param>
    /// <param name="stagePropertiesContainer">배경 테마 목록.</param>
    /// <returns>true - 생서 성공</returns>
    private bool InternalGenerateBackgroundTheme(Dictionary<int, Sprite> managedSprites, Dictionary<int, StageBackgroundThemeProperties> stagePropertiesContainer) {
        // A null argument returns false before the previous theme table is touched.
        if (null == managedSprites) {
            return false;
        }

        if (null == stagePropertiesContainer) {
            return false;
        }

        // Replaces the previous table, so themes from earlier calls are dropped.
        m_generatedBackgroundPropertiesContainer = new Dictionary<int, Tuple<Sprite[], Sprite[], Sprite, Color>>(stagePropertiesContainer.Count);
        foreach (var element in stagePropertiesContainer) {
            var generatedBackgroundSpriteArray = new Sprite[element.Value.m_backgroundArray.Length];
            var generatedBackgroundObjectSpriteArray = new Sprite[element.Value.m_objectsArray.Length];
            Sprite generatedBarricadeObjectSprite = null;
            Color overlayColor = Color.black;

            // An index missing from managedSprites leaves a null at that position, so array
            // lengths and positions always match the configured index arrays.
            for (int i = 0; i < element.Value.m_backgroundArray.Length; ++i) {
                var imageIndex = element.Value.m_backgroundArray[i];
                if(true == managedSprites.ContainsKey(imageIndex)) {
                    generatedBackgroundSpriteArray[i] = managedSprites[imageIndex];
                }
            }

            for (int i = 0; i < element.Value.m_objectsArray.Length; ++i) {
                var imageIndex = element.Value.m_objectsArray[i];
                if (true == managedSprites.ContainsKey(imageIndex)) {
                    generatedBackgroundObjectSpriteArray[i] = managedSprites[imageIndex];
                }
            }

            var barricadeObjectIndex = element.Value.m_barricadeIndex;
            // A missing barricade index leaves the barricade sprite null instead of failing.
            if(true == managedSprites.ContainsKey(barricadeObjectIndex)) {
                generatedBarricadeObjectSprite = managedSprites[barricadeObjectIndex];
            }

            overlayColor = element.Value.m_overlayColor;

            m_generatedBackgroundPropertiesContainer.Add(
                element.Key, 
                new Tuple<Sprite[],Sprite[],Sprite, Color>(
                    generatedBackgroundSpriteArray, generatedBackgroundObjectSpriteArray, generatedBarricadeObjectSprite, overlayColor)
            );
        }

        // Returns false only when the theme table passed in was empty.
        if (null == m_generatedBackgroundPropertiesContainer || 0 >= m_generatedBackgroundPropertiesContainer.Count) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 스테이지를 생성하는 메소드.
    /// </summary>
    /// <param name="stageNumber">스테이지 번호.</param>
    /// <returns>true - 생성 성공.</returns>
    private bool InternalGenerateStage(int stageNumber) {
        // Zombies are generated before the background. If the background step then fails, the new
        // queue and reward stay in place while m_currentStageNumber keeps its old value.
        if(false == GenerateZombies(stageNumber)) {
            return false;
        }       

        if(false == GenerateBackground(stageNumber)) {
            return false;
        }
        
        m_currentStageNumber = stageNumber;
        return true;
    }

    /// <summary>
    /// 스테이지 배경을 생성하는 메소드.
    /// </summary>
    /// <returns>true - 생성 성공.</returns>
    private bool GenerateBackground(int stageNumber) {
        // Two-step lookup: stage number to wave entry, then the wave's m_stageIndex to a built
        // theme. The theme table must exist, so InternalGenerateBackgroundTheme has to run first.
        ZombieWaveProperties zombieWaveProperties;
        bool found = zombieWavePropertiesContainer.TryGetValue(stageNumber, out zombieWaveProperties);
        if (false == found) {
            return false;
        }

        Tuple<Sprite[], Sprite[], Sprite, Color> generatedStageProperties = null;
        found = m_generatedBackgroundPropertiesContainer.TryGetValue(zombieWaveProperties.m_stageIndex, out generatedStageProperties);
        if (false == found) {
            return false;
        }

        // GetOverlayColor reads the color copied here rather than the tuple.
        m_selectedBackgroundThisStage = generatedStageProperties;
        m_stageOverlayColor = generatedStageProperties.Item4;

        return true;
    }

    /// <summary>
    /// 좀비를 생성하는 메소드.
    /// </summary>
    /// <param name="stageNumber">스테이지 번호.</param>
    /// <returns>true - 생성 성공.</returns>
    private bool GenerateZombies(int stageNumber) {
        ZombieWaveProperties zombieWaveProperties;
        bool found = zombieWavePropertiesContainer.TryGetValue(stageNumber, out zombieWaveProperties);
        if(false == found) {
            return false;
        }

        // The wave's appear method, line-type list and total line count decide which line types
        // the common lines use, as traced in GenerateCommonLines.
        var stageNumberLineArray = GenerateCommonLines(zombieWaveProperties.m_appearMethod, zombieWaveProperties.m_appearType, zombieWaveProperties.m_totalLineNum);
        if (null == stageNumberLineArray) {
            return false;
        }

        // Boss lines follow the common lines, starting with the boss type itself used as a line
        // type key.
        var bossTypeLineArray = GenerateBossLine(zombieWaveProperties.m_bossLineType, zombieWaveProperties.m_bossType);
        if (null == bossTypeLineArray) {
            return false;
        }

        int totalLineNumber = stageNumberLineArray.Length + bossTypeLineArray.Length;

        int generationCount = 0;        
        // The queue is replaced only after both line-type arrays are built; a missing line type
        // later returns false with the queue partly filled.
        m_generatedStageDataContainer = new Queue<Tuple<int, Tuple<int, float, long>[]>>(totalLineNumber);
        for (var i = 0; i < stageNumberLineArray.Length; ++i) {
            ZombieLineProperties zombieLineProperties = new ZombieLineProperties();
            
            var zombieLineType = stageNumberLineArray[i];
            // Hp grows linearly with the number of lines generated so far: standardHp times (1 +
            // percentage × count), rounded up. Example: standard 10 and percentage 0.15 give 13 at
            // count 2, and 11.5 rounded to 12 at count 1. Currency follows the same formula.
            var zombieHp = Mathf.CeilToInt(zombieWaveProperties.m_standardHp + zombieWaveProperties.m_standardHp * zombieWaveProperties.m_hpPercentage * generationCount);
            var currencyDrop = Mathf.CeilToInt(zombieWaveProperties.m_standardCurrency + zombieWaveProperties.m_standardCurrency * zombieWaveProperties.m_currencyPercentage * generationCount );
            found = zombieLinePropertiesContainer.TryGetValue(zombieLineType, out zombieLineProperties);
            if (false == found) {
                return false;
            }

            // Entry j of the random table is the weight for placing j + 1 zombies, and the table
            // length is also the number of slots in the line. Example: [0, 2, 1] builds [2, 2, 3],
            // so two zombies come with chance 2/3 and three with 1/3. The table must sum to more
            // than 0, or the draw below indexes an empty list.
            var zombieLineRandomTable = zombieLineProperties.m_randomTable;
            //! 나와야 하는 최대 좀비의 개수
            List<int> zombieMaxProbability = new List<int>(zombieLineRandomTable.Sum());
            for (int j = 0; j < zombieLineRandomTable.Length; ++j) {
                for (int k = 0; k < zombieLineRandomTable[j]; ++k) {
                    zombieMaxProbability.Add(j + 1);
                }
            }

            // A uniform draw from the expanded list realizes the weights.
            var zombieResultProbability = zombieMaxProbability[Random.Range(0, zombieMaxProbability.Count)];
            var zombieSelectionType = zombieLineProperties.m_zombieType;

            // Every slot starts as type 0, which HookInsertZombie treats as open, carrying this
            // line's hp and drop.
            var zombieSelectedLineProperties = new Tuple<int, float,long>[zombieLineRandomTable.Length];
            for (int j = 0; j < zombieSelectedLineProperties.Length; ++j) {
                zombieSelectedLineProperties[j] = new Tuple<int, float, long>(0, zombieHp, currencyDrop);
            }

            // Positions are drawn without replacement; since the zombie count is at most the table
            // length, enough positions are always left.
            List<int> positionIndexMap = new List<int>(zombieLineRandomTable.Length);
            for (int j = 0; j < zombieLineRandomTable.Length; ++j) {
                positionIndexMap.Add(j);
            }

            for (int j = 0; j < zombieResultProbability; ++j) {
                var randomIndex = positionIndexMap[Random.Range(0, positionIndexMap.Count)];
                // Remove works by value, which matches the index because each value equals its
                // original position and all values are distinct.
                positionIndexMap.Remove(randomIndex);

                // Types are drawn with replacement, so one type can fill several slots.
                var zombieSelectedType = zombieSelectionType[Random.Range(0, zombieSelectionType.Length)];
            
                zombieSelectedLineProperties[randomIndex] = new Tuple<int, float, long>(zombieSelectedType, zombieHp, currencyDrop);
            }

            // The line number comes from the line properties, not from the loop position.
            var generatedOneLine = new Tuple<int, Tuple<int, float, long>[]>(zombieLineProperties.m_lineNumber, zombieSelectedLineProperties);
            m_generatedStageDataContainer.Enqueue(generatedOneLine);

            // The count continues into the boss loop, so boss lines keep ramping currency.
            generationCount = generationCount + 1;
        }
       
        for (int i = 0; i < bossTypeLineArray.Length; ++i) {
            ZombieLineProperties zombieLineProperties = new ZombieLineProperties();

            var zombieLineType = bossTypeLineArray[i];
            // Boss lines use the wave's flat boss hp for every slot, empty ones included, without
            // the per-line ramp; currency still ramps.
            var zombieHp = zombieWaveProperties.m_bossStandardZombieHp;
            var currencyDrop = Mathf.CeilToInt(zombieWaveProperties.m_standardCurrency + zombieWaveProperties.m_standardCurrency * zombieWaveProperties.m_currencyPercentage * generationCount );
            found = zombieLinePropertiesContainer.TryGetValue(zombieLineType, out zombieLineProperties);
            if (false == found) {
                return false;
            }

            // The boss loop repeats the common-line slot filling with the boss hp, so any change
            // to the placement rules has to be made in both loops.
            var zombieLineRandomTable = zombieLineProperties.m_randomTable;
            //! 나와야 하는 최대 좀비의 개수
            List<int> zombieMaxProbability = new List<int>(zombieLineRandomTable.Sum());
            for (int j = 0; j < zombieLineRandomTable.Length; ++j) {
                for (int k = 0; k < zombieLineRandomTable[j]; ++k) {
                    zombieMaxProbability.Add(j + 1);
                }
            }

            var zombieResultProbability = zombieMaxProbability[Random.Range(0, zombieMaxProbability.Count)];
            var zombieSelectionType = zombieLineProperties.m_zombieType;

            var zombieSelectedLineProperties = new Tuple<int, float,long>[zombieLineRandomTable.Length];
            for (int j = 0; j < zombieSelectedLineProperties.Length; ++j) {
                zombieSelectedLineProperties[j] = new Tuple<int, float, long>(0, zombieHp, currencyDrop);
            }

            List<int> positionIndexMap = new List<int>(zombieLineRandomTable.Length);
            for (int j = 0; j < zombieLineRandomTable.Length; ++j) {
                positionIndexMap.Add(j);
            }

            for (int j = 0; j < zombieResultProbability; ++j) {
                var randomIndex = positionIndexMap[Random.Range(0, positionIndexMap.Count)];
                positionIndexMap.Remove(randomIndex);

                var zombieSelectedType = zombieSelectionType[Random.Range(0, zombieSelectionType.Length)];
                zombieSelectedLineProperties[randomIndex] = new Tuple<int, float, long>(zombieSelectedType, zombieHp, currencyDrop);
            }

            var generatedOneLine = new Tuple<int, Tuple<int, float, long>[]>(zombieLineProperties.m_lineNumber, zombieSelectedLineProperties);
            m_generatedStageDataContainer.Enqueue(generatedOneLine);

            generationCount = generationCount + 1;
        }

        if (null != m_generatedStageDataContainer && 0 < m_generatedStageDataContainer.Count) {
            // The reward is recorded only when at least one line was queued.
            stageClearReward = zombieWaveProperties.m_reward;
            return true;
        }

        m_generatedStageDataContainer = null;
        return false;
    }

    /// <summary>
    /// 보스 줄들의 타입을 생성하는 메소드.
    /// </summary>
    /// <param name="source">보스 줄들의 원본 소스.</param>
    /// <param name="bossType">보스 타입.</param>
    /// <returns>생성된 보스 줄들.</returns>
    private int[] GenerateBossLine(int[] source, int bossType) {
        // Builds the boss line types by putting bossType first and copying source after it.
        // Example: source [4, 5] with bossType 9 gives [9, 4, 5]; an empty source gives [9]; a
        // null source returns null, which makes GenerateZombies fail.
        if (null == source) {
            return null;
        }

        int[] bossTypeLineArray = null;

        var cnt = 0;
        bossTypeLineArray = new int[source.Length + 1];
        bossTypeLineArray[cnt] = bossType;
        ++cnt;
        for (int i = 0; i < source.Length; ++i) {
            bossTypeLineArray[cnt + i] = source[i];
        }

        return bossTypeLineArray;
    }

    /// <summary>
    /// 스테이지는 줄의 전체를 목표로 한다. 따라서, 이전 Stage의 결과 데이터를 활용하여 다음 stage의 
    /// 레퍼런스 데이터로 할당하고, 이를 바탕으로 적절히 제너레이션 한다.
    /// </summary>
    /// <param name="method">생성 방식 (1 - 원래 순서, 2 - 무작위 순서).</param>
    /// <param name="source">소스 배열.</param>
    /// <param name="lineNumber">생성할 줄의 개수.</param>
    /// <returns>생성된 줄 배열.</returns>
    private int[] GenerateCommonLines(int method, int[] source, int lineNumber) {
        // Returns null for a null source or a line count of 0, both of which make GenerateZombies
        // fail. A non-empty source is needed whenever lines are requested, because the index math
        // divides by its length.
        if (null == source) {
            return null;
        }

        int[] stageNumberLineArray = new int[lineNumber];

        // Round robin cycles through source in order. Example: source [a, b, c] with 7 lines gives
        // a, b, c, a, b, c, a.
        if (method == Constants.ZOMBIE_APPEAR_METHOD_ROUNDROBIN) {
            for (int i = 0; i < lineNumber; ++i) {
                var normalizedIndex = i % source.Length;
                stageNumberLineArray[i] = source[normalizedIndex];
            }
        } else if (method == Constants.ZOMBIE_APPEAR_METHOD_RANDOM) {
            // Works on a copy so the configured source array is not reordered.
            var orderList = new int[source.Length];
            source.CopyTo(orderList,0);
            int orderListLen = orderList.Length;

            for (int i = 0; i < lineNumber; ++i) {
                // 데이터를 처음으로 다 사용한 후, 순서를 섞는 다.
                if (0 != i && 0 == i % orderListLen) {
                    for (int j = 0; j < orderListLen; ++j) {
                        // Each position is swapped with a random index drawn over the whole array.
                        var swapIndex = Random.Range(0, orderList.Length);
                        Util.Swap(orderList, j, swapIndex);   
                    }
                }

                var normalizedIndex = i % orderList.Length;
                stageNumberLineArray[i] = orderList[normalizedIndex];
            }
        }

        // For an unrecognized method the array keeps default zeros, which GenerateZombies then
        // looks up as line type 0.
        if (0 == stageNumberLineArray.Length) {
            stageNumberLineArray = null;
        }

        return stageNumberLineArray;
    }

    /// <summary>
    /// Only line number 1 passes. Among the slots of type 0 one is chosen at random; if none exists
    /// any slot is chosen, replacing the zombie already there. The new type keeps that slot's hp
    /// and drop.
    /// </summary>
    private bool HookInsertZombie(ref Tuple<int, Tuple<int, float, long>[]> line, int zombieType) {
        if (!HookableLineNumber(line.Item1)) {
            return false;
        }

        List<int> correctableIndex = new List<int>();
        var zombies = line.Item2;
        for (int i = 0; i < zombies.Length; ++i) {
            if (zombies[i].Item1 == 0) {
                correctableIndex.Add(i);
            }
        }
        
        bool iteratorEnabled = false;
        // Because HookableZombieType accepts every type, the loop ends after its first pass.
        while (false == iteratorEnabled) {
            int insertIndex = 0;
            Tuple<int, float, long> prevLine = null;
            if (correctableIndex.Count > 0) {
                insertIndex = correctableIndex[Random.Range(0, correctableIndex.Count)];            
            } else {
                insertIndex = Random.Range(0, zombies.Length);
            }
            
            prevLine = zombies[insertIndex];
            if (HookableZombieType(prevLine.Item1)) {
                zombies[insertIndex] = new Tuple<int, float, long>(zombieType, prevLine.Item2, prevLine.Item3);
                prevLine = null;

                iteratorEnabled = true;
            }   
        }

        return true;
    }

    /// <summary>
    /// Only line number 1 accepts inserted zombies; the hooks return false for other lines and
    /// leave them unchanged.
    /// </summary>
    private bool HookableLineNumber(int lineNumber) {
        //! 모든 라인은 받아주긴 하겠지만, 여기선, 현재 1라인에 대해서만 실행해
        //! 인위적 정보 전달 무림으로부터 보호 밑 이벤트 가능 여부 확인
        return 1 == lineNumber;
    }

    /// <summary>
    /// Accepts every type, so any slot chosen by HookInsertZombie is replaced.
    /// </summary>
    private bool HookableZombieType(int zombieLookType) {
        //! 통과하는 좀비를 가려냄.
        return true;
    }

    private bool InternalCanMakeGift() {
        // Uses >= so the result stays true on every call past the threshold until the counter is
        // reset.
        return m_countingSuccessiveClearStage >= Constants.COUNT_SUCCESSIVE_CLEAR_GIFT_ZOMBIE;
    }

    private bool InternalCanMakeBomb() {
        // The non-zero check keeps stage 0 from matching, since 0 modulo any non-zero constant is
        // 0.
        return 0 == m_currentStageNumber % Constants.COUNT_MAKE_WAVES_BOMB_ZOMBIE && 0 != m_currentStageNumber;
    }

    private void InternalInitializeCountingSuccessiveClearStage() {
        m_countingSuccessiveClearStage = 0 ;
    }

    private void InternalIncreaseCountingSuccessiveClearStage() {
        m_countingSuccessiveClearStage = m_countingSuccessiveClearStage + 1;
    }
    
}
