// Host stand-in for the Unity project's game prefab assets: the "Prefabs/Game" folder (bullet, flame, zombie with its
// obstacles, howling line, currency/gem effects, floating texts, go-next player) and the game's part of
// "Prefabs\Common\" (background object, start guide, tutorial screens, the Seldevel effects). Each is built as the code
// walks it; every public component field is set here, so nothing depends on which other prefabs share the folder.
using UnityEngine;
using UnityEngine.UI;
using C = CommonPrefabs;

public static class GamePrefabs
{
    // the effects GetPrefabInCommon asks for, with how long each plays; the idle ones live as long as their zombie
    static readonly (string type, float duration)[] Effects =
    {
        ("SeldevelBombIdleFX", 1000f), ("SeldevelGiftIdleFX", 1000f), ("SeldevelBulletWSparkFX", 0.3f),
        ("SeldevelExploBombParticle", 1f), ("SeldevelExploBossDeathParticle", 1f), ("SeldevelExploDeathParticle", 0.5f),
        ("SeldevelExploBossPartsAllArmsParticle", 1f), ("SeldevelExploBossPartsLeftArmParticle", 1f),
        ("SeldevelExploBossPartsRightArmParticle", 1f), ("SeldevelExploPartsAllArmsParticle", 0.5f),
        ("SeldevelExploPartsLeftArmParticle", 0.5f), ("SeldevelExploPartsRightArmParticle", 0.5f),
        ("SeldevelExploBulletHoleFX", 0.3f), ("SeldevelExploClaymoreParticle", 1f), ("SeldevelExploGiftParticle", 1f),
        ("SeldevelFlameRemainFX", 1f), ("SeldevelFlameThrowerFX", 3f), ("SeldevelGunFireFX", 0.1f),
        ("SeldevelScreenDamageFX", 0.5f), ("SeldevelUISkillFx", 0.5f),
    };

    public static void Register()
    {
        Engine.RegisterPrefabs("Prefabs/Game", () =>
        {
            BuildBullet();
            BuildFlame();
            BuildZombie();
            Obstacle<ShieldController>(9, new Vector2(70f, 20f), new Vector2(0f, -35f));    // Layers: 9 Shield
            Obstacle<FreezeController>(13, new Vector2(70f, 70f), Vector2.zero);           // 13 Freeze
            Obstacle<SlimeController>(12, new Vector2(70f, 70f), Vector2.zero);            // 12 Slime
            C.Node<ZombiesLineHowlingController>(null, "ZombiesLineHowlingController").m_howlingSecRandom = new Vector2(3f, 6f);
            BuildCurrency();
            BuildGems();
            Label<DamageTextController>();
            Label<BounceTextController>();
            Label<MissTextController>();
            Label<PlayerHitTextController>();
            var goNext = C.Node<PlayerGoNextController>(null, "PlayerGoNextController");
            goNext.m_animator = C.Node<Animator>(goNext.transform, "m_animator");
        });
        Engine.RegisterPrefabs(@"Prefabs\Common\", () =>
        {
            C.Node<SpriteRenderer>(null, "BackgroundController").gameObject.AddComponent<BackgroundController>();
            BuildGameStartGuide();
            BuildTutorials();
            foreach (var (type, duration) in Effects)
            {
                var go = C.Node(null, type);
                var fx = (ManagedFXGameObject)typeof(GameObject).GetMethod("AddComponent", System.Type.EmptyTypes)
                    .MakeGenericMethod(typeof(ManagedFXGameObject).Assembly.GetType(type)).Invoke(go, null);
                fx.m_duration = duration;
                fx.m_sortingLayerName = "Default";
            }
            var slimeHole = C.Node<SeldevelSlimeBulletHoleSpritesFX>(null, "SeldevelSlimeBulletHoleSpritesFX");
            slimeHole.m_renderer = C.Node<SpriteRenderer>(slimeHole.transform, "m_renderer");
            slimeHole.m_sprites = new Sprite[4];
            slimeHole.m_positions = new[] { new Vector2(-12f, 8f), new Vector2(10f, -6f), new Vector2(0f, 14f) };
            slimeHole.m_duration = 0.1f;
        });
    }

    // a bullet: a body with a small circle, rebounding off what it meets (its layer is set per shot)
    static void BuildBullet()
    {
        var bullet = C.Node<SpriteRenderer>(null, "BulletController").gameObject.AddComponent<BulletController>();
        var go = bullet.gameObject;
        go.layer = 8;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().radius = 8f;
        bullet.m_bulletTailImg = C.Node<SpriteRenderer>(go.transform, "m_bulletTailImg");
        bullet.m_trailImage = C.Node(go.transform, "m_trailImage").transform;
        bullet.m_trailRenderer = C.Node<TrailRenderer>(go.transform, "m_trailRenderer");
    }

    // the flame: a trigger reaching up the field from the thrower
    static void BuildFlame()
    {
        var flame = C.Node<FlameController>(null, "FlameController");
        flame.gameObject.layer = 14;
        var box = GameScene.Box(flame.gameObject, 240f, 900f);
        box.offset = new Vector2(0f, 480f);
        box.isTrigger = true;
    }

    // a zombie: tagged Enemy on the Zombie layer with its box, damage relay, look, shadow and hp square; the hp square's
    // zero event is the zombie's death
    static void BuildZombie()
    {
        var zombie = C.Node<ZombieController>(null, "ZombieController");
        var go = zombie.gameObject;
        var root = go.transform;
        go.tag = "Enemy";
        go.layer = GameScene.ZombieLayer;
        Relay(go);
        zombie.m_collider = GameScene.Box(go, 60f, 60f);
        zombie.m_vfxTransform = C.Node(root, "m_vfxTransform").transform;
        zombie.m_renderer = C.Node<SpriteRenderer>(zombie.m_vfxTransform, "m_renderer");
        zombie.m_shadowTransform = C.Node<SpriteRenderer>(root, "m_shadowTransform").transform;

        var hp = C.Node<HpSquare>(root, "m_hpUI");
        hp.transform.localPosition = new Vector3(0f, 45f);
        hp.m_hpSquare = C.Node<SpriteRenderer>(hp.transform, "m_hpSquare");
        hp.m_hpBar = C.Node<SpriteRenderer>(hp.transform, "m_hpBar");
        hp.m_hpBack = C.Node<SpriteRenderer>(hp.transform, "m_hpBack");
        hp.m_onFullAmount = new UEventProgressUI();
        hp.m_onZeroAmount = new UEventProgressUI();
        hp.m_onZeroAmount.AddListener(ZombieDie);
        zombie.m_hpUI = hp;
    }

    // the persistent call of the hp square: Die() on the zombie that holds it
    static void ZombieDie(UIBaseProgress hp)
    {
        hp.transform.parent.GetComponent<ZombieController>().Die();
    }

    static void Relay(GameObject go)
    {
        if (go.GetComponent<TakableDamage>() == null)
        {
            go.AddComponent<TakableDamage>();
        }
    }

    // shield, ice and slime: Enemy-tagged boxes on their own layers that bullets hit instead of the zombie
    static void Obstacle<T>(int layer, Vector2 size, Vector2 offset) where T : ManagedGameObject
    {
        var go = C.Node<T>(null, typeof(T).Name).gameObject;
        go.tag = "Enemy";
        go.layer = layer;
        Relay(go);
        GameScene.Box(go, size.x, size.y).offset = offset;
    }

    // currency and gems fly to the pocket counters of the GUI (GameScene names them)
    static void BuildCurrency()
    {
        var currency = C.Node<SpriteRenderer>(null, "CurrencyController").gameObject.AddComponent<CurrencyController>();
        currency.m_sprites = new Sprite[4];
        currency.m_trail = C.Node<ParticleSystem>(currency.transform, "m_trail");
        currency.m_nameOfDestination = "m_playerCurrency";
        currency.m_speed = 1500f;
        currency.m_floatingSpeed = 100f;
        currency.m_floatingTime = 0.3f;
        currency.m_floatingWaitTime = 0.1f;
        currency.m_animationDuration = 0.1f;
    }

    static void BuildGems()
    {
        var gems = C.Node<SpriteRenderer>(null, "GemsController").gameObject.AddComponent<GemsController>();
        gems.m_sprites = new Sprite[4];
        gems.m_trail = C.Node<ParticleSystem>(gems.transform, "m_trail");
        gems.m_nameOfDestination = "m_playerRuby";
        gems.m_speed = 1500f;
        gems.m_floatingSpeed = 100f;
        gems.m_floatingTime = 0.3f;
        gems.m_floatingWaitTime = 0.1f;
        gems.m_animationDuration = 0.1f;
    }

    // a floating text: a Text on a rect, its controller writes it
    static void Label<T>() where T : ManagedGameObject
    {
        var text = C.Node<Text>(null, typeof(T).Name);
        C.Rect(text.gameObject, 200f, 60f);
        text.gameObject.AddComponent<T>();
    }

    // the start guide (J37): pages of buttons, each with its text, the next-page hint placed above each page's top
    static void BuildGameStartGuide()
    {
        var guide = C.Node<GameStartGuide>(null, "GameStartGuide");
        C.Rect(guide.gameObject, 720f, 1280f);
        guide.m_guidesTop = new GameObject[3];
        guide.m_guides = new Button[3];
        for (int i = 0; i < guide.m_guides.Length; i++)
        {
            guide.m_guidesTop[i] = C.Node(guide.transform, "GuideTop" + i);
            guide.m_guidesTop[i].transform.localPosition = new Vector3(0f, 200f - 200f * i);
            guide.m_guides[i] = C.Button(guide.transform, "Guide" + i);
            guide.m_guides[i].interactable = false;     // the guide makes each page pressable after a second
            C.Node<Text>(guide.m_guides[i].transform, "Text");
        }
        guide.m_touchToNext = C.Node<Image>(guide.transform, "m_touchToNext");
    }

    // tutorial screens, hidden until the tutorial shows them: each keeps its own rect as m_transform; the prefab's
    // position is where the clone is placed
    static void BuildTutorials()
    {
        var button = Rect<TutorialTouchButton>("TutorialTouchButton", 0f, 0f);
        button.m_transform = button.GetComponent<RectTransform>();
        button.m_button = C.Rect(C.Button(button.transform, "m_button", button.OnButtonClicked).gameObject, 140f, 140f);

        // a touch on the message, or on the how-to-play screen, goes on
        var message = Rect<TutorialHowtoPlayMessage>("TutorialHowtoPlayMessage", 0f, 0f);
        message.m_transform = message.GetComponent<RectTransform>();
        message.m_tutorialText = C.Node<Text>(message.transform, "m_tutorialText");
        message.gameObject.AddComponent<Button>().onClick.AddListener(message.OnButtonClicked);

        var screen = Rect<TutorialHowtoPlayScreen>("TutorialHowtoPlayScreen", 360f, 800f);
        screen.m_transform = screen.GetComponent<RectTransform>();
        screen.m_circle = C.Rect(C.Node<Image>(screen.transform, "m_circle").gameObject, 100f, 100f);
        screen.m_finger = C.Rect(C.Node<Image>(screen.transform, "m_finger").gameObject, 100f, 100f);
        screen.m_blockLayer = C.Node<Image>(screen.transform, "m_blockLayer");
        screen.gameObject.AddComponent<Button>().onClick.AddListener(screen.OnButtonClicked);

        var npc = Rect<TutorialHowtoPlayNPCScreen>("TutorialHowtoPlayNPCScreen", 360f, 800f);
        npc.m_transform = npc.GetComponent<RectTransform>();
        npc.m_circle = C.Rect(C.Node<Image>(npc.transform, "m_circle").gameObject, 100f, 100f);
        npc.m_finger = C.Rect(C.Node<Image>(npc.transform, "m_finger").gameObject, 100f, 100f);
    }

    static T Rect<T>(string name, float x, float y) where T : Component
    {
        var go = C.Node(null, name);
        C.Rect(go, 100f, 100f);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<CanvasGroup>();   // a tutorial panel, shown on the screen while active
        go.SetActive(false);
        return go.AddComponent<T>();
    }
}
