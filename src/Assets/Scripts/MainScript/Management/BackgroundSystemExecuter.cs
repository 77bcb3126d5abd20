/*
 * Themes the stage background each time the object is initialized or recycled. It takes the
 * selected background, object and barricade sprites from StageSystemManager and puts the barricade
 * sprite on its renderer. It gives every child SpriteRenderer a random background sprite. It then
 * replaces any earlier decorations with 4 or 5 new BackgroundController objects, each at a
 * different slot and with a different sprite. InitializeBackground must run before
 * InitializeBackgroundObjects, because it fills the renderer array that the spawn step parents to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackgroundSystemExecuter : ManagedGameObject
{
    /// <summary>
    /// These are eight spawn slots, four per lane, where the lanes share an x value. Spawning draws
    /// from a copy of this list, so the table itself is never used up.
    /// </summary>
    private static readonly List<Vector2> m_backgroundBottomPositions = new List<Vector2>(8)
    {
        /* Lane 1 */
        new Vector2(180f, 384f),
        new Vector2(180f, 640f),
        new Vector2(180f, 896f),
        new Vector2(180f, 1152f),
        /* Lane 2 */
        new Vector2(520f, 384f),
        new Vector2(520f, 640f),
        new Vector2(520f, 896f),
        new Vector2(520f, 1152f)
    };
    public SpriteRenderer m_barricadeRenderer;
    
    private SpriteRenderer[] m_backgroundTopSpriteRenderers;

    private Sprite[] m_backgroundSprites;
    private Sprite[] m_backgroundObjectsSprites;
    private Sprite m_barricadeSprite;

    private void Awake()
    {
    }

    public override void OnInitialize()
    {
        Initialize();
    }

    public override void OnDisabled()
    {

    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
        Initialize();
    }

    private void Initialize()
    {
        InitializeTheme();
        InitializeBackground();
        InitializeBackgroundObjects();
    }

    private void InitializeTheme()
    {
        m_backgroundSprites = StageSystemManager.GetSelectedBackgrounds();
        m_backgroundObjectsSprites = StageSystemManager.GetSelectedBackgroundObjects();
        m_barricadeSprite = StageSystemManager.GetSelectedBarricadeObject();

        m_barricadeRenderer.sprite = m_barricadeSprite;
    }

    private void InitializeBackground()
    {
        // The child renderers are looked up once and then cached, so every recycle after that
        // reuses the same array.
        if (m_backgroundTopSpriteRenderers == null)
            m_backgroundTopSpriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        foreach (var item in m_backgroundTopSpriteRenderers)
        {
            // Integer Random.Range leaves out its upper bound, so any index from 0 to Length-1 can
            // be picked, and repeats between renderers are allowed.
            item.sprite = m_backgroundSprites[Random.Range(0, m_backgroundSprites.Length)];
        }
    }

    private void InitializeBackgroundObjects()
    {
        var prefab = ResourceManager.GetPrefabInCommon<BackgroundController>();
        // Decorations from the previous initialize are children of the first renderer, so they are
        // destroyed before new ones are spawned.
        foreach (var spawned in m_backgroundTopSpriteRenderers[0].GetComponentsInChildren<BackgroundController>())
            Destroy(spawned.gameObject);

        // Integer Random.Range leaves out the max, so the count is either 4 or 5.
        int count = Random.Range(4, 6);
        var positions = m_backgroundBottomPositions.ToList();
        var sprites = m_backgroundObjectsSprites.ToList();

        for (int i = 0; i < count; i++)
        {
            // Each chosen slot is removed, so no two objects share a position, and 5 draws from 8
            // slots can never empty the list.
            var posIndex = Random.Range(0, positions.Count);
            var pos = positions[posIndex];
            positions.RemoveAt(posIndex);

            var controller = UnityEngine.Object.Instantiate(prefab, pos, Quaternion.identity
                , m_backgroundTopSpriteRenderers[0].transform);

            var background = controller.GetComponent<BackgroundController>();

            // Sprites are also drawn without replacement, so the theme must supply at least as
            // many object sprites as count.
            var spriteIndex = Random.Range(0, sprites.Count);
            background.renderer.sprite = sprites[spriteIndex];
            background.renderer.sortingLayerName = "Background Bottom";
            sprites.RemoveAt(spriteIndex);
        }
    }
}
