/*
 * Spawns pooled currency and gem effects under its own transform. The prefabs are looked up in
 * OnInitialize, so ShowCurrency and ShowGems depend on that having run. Each call fetches one
 * instance, offsets it by the spread, and passes on the sorting layer, in-game flag and value
 * before the instance's next Update.
 */
using UnityEngine;

public class CurrencyUI : ManagedGameObject
{
    private Transform m_transform;

    private CurrencyController m_currencyPrefab;
    private GemsController m_gemsPrefab;

    #region CommonMonoBehaviour

    void Awake()
    {
        m_transform = transform;
    }

    #endregion CommonMonoBehaviour

    #region Inherited Public Method From ManagedGameObject

    public override void OnDisabled()
    {
    }

    public override void OnInitialize()
    {
        m_currencyPrefab = ResourceManager.GetPrefabInScene<CurrencyController>();
        m_gemsPrefab = ResourceManager.GetPrefabInScene<GemsController>();
    }

    public override void OnRecycled(ManagedGameObject prefab)
    {
    }

    #endregion Inherited Public Method From ManagedGameObject

    #region Public Method
       
    /// <summary>
    /// startSortingLayerName : Constants.Layer.STARTLAYER_GAME or STARTLAYER_UI @Do not reuse to scene change and so on!
    /// </summary>
    public void ShowCurrency(Vector3 position, Vector2 spread, string startSortingLayerName, bool isInGame, long value)
    {
        // The instance is parented to this object. A null result from the pool skips the setup
        // without any error.
        CurrencyController currency = ObjectPoolManager.Instantiate<CurrencyController>(m_currencyPrefab, position, Quaternion.identity, m_transform);
        if (!Util.IsNull(currency))
        {
            currency.ApplySpreadPosition(spread);
            currency.SetStartSortingLayerName(startSortingLayerName);
            currency.SetFlagIsInGame(isInGame);
            currency.SetValue(value);
        }
    }

    /// <summary>
    /// Same setup as ShowCurrency but for a gem. The value defaults to 1 per gem.
    /// </summary>
    public void ShowGems(Vector3 position, Vector2 spread, string startSortingLayerName, bool isInGame, long value = 1)
    {
        GemsController gems = ObjectPoolManager.Instantiate<GemsController>(m_gemsPrefab, position, Quaternion.identity, m_transform);
        if (!Util.IsNull(gems))
        {
            gems.ApplySpreadPosition(spread);
            gems.SetStartSortingLayerName(startSortingLayerName);
            gems.SetFlagIsInGame(isInGame);
            gems.SetValue(value);
        }
    }

    public void ShowGiftBox()
    {
    }

    #endregion Public Method
}
