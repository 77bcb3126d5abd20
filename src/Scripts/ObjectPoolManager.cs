/*
 * Singleton that pools ManagedGameObject instances in a dictionary keyed by Type. Instantiate
 * reuses an instance the type's pool reports as unused, calling OnRecycled on each managed
 * component. Failing that, it clones the prefab, registers the clone and calls OnInitialize.
 * Destroy does not free anything: it calls OnDisabled, stops any pending timer, detaches and
 * deactivates the object so it can be handed out again. The timed variant waits in a coroutine
 * scaled by m_timeScale. Setup is lazy on first use and also pools managed objects already in the
 * scene. Purge and DestroyImmediate actually destroy objects.
 */
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    /// <summary>
    /// Instantiate keys pools by typeof(T). Scene registration and DestroyImmediate key by each
    /// object's runtime type.
    /// </summary>
    private Dictionary<Type, ObjectPool> m_managedPools;

    public bool initialized { get; set; } = false;

    /// <summary>
    /// Multiplies frame time in DelayDestroy. It stays zero until SetTimeScaleEvents runs, and at
    /// zero a positive delay never counts down.
    /// </summary>
    private float m_timeScale;

    #region 인터페이스
    public static void Initialize()
    {
        instance?.InternalInitialize();
    }
    public static void SetTimeScaleEvents(UEventFloat events, float timeScale)
    {
        instance?.InternalSetTimeScaleEvents(events, timeScale);
    }

    public static void Purge()
    {
        instance?.PurgePool();
    }

    /// <summary>
    /// Position and rotation are set before parenting, and SetParent(parent) keeps world pose. So
    /// the given values end up as world-space values under the new parent.
    /// </summary>
    public static T Instantiate<T>(ManagedGameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : ManagedGameObject
    {
        var instance = Instantiate<T>(prefab);
        instance.transform.localRotation = rotation;
        instance.transform.localPosition = position;
        instance.transform.SetParent(parent);
        return instance;
    }
    public static List<T> GetManagedObjects<T>(bool includeActivefalse) where T : ManagedGameObject
    {
        return ObjectPoolManager.instance.GetManagedObjectsFromPool<T>(includeActivefalse);
    }
    public static T GetManagedObject<T>(int index = 0) where T : ManagedGameObject
    {
        return ObjectPoolManager.instance.GetManagedObjectFromPool<T>(index);
    }
    public static T Instantiate<T>(ManagedGameObject prefab, Vector3 position, Transform parent = null) where T : ManagedGameObject
    {
        var instance = Instantiate<T>(prefab);
        instance.transform.localRotation = Quaternion.identity;
        instance.transform.localPosition = position;
        instance.transform.SetParent(parent);
        return instance;
    }
    public static T Instantiate<T>(T prefab, Vector3 position) where T : ManagedGameObject
    {
        return Instantiate<T>((ManagedGameObject)prefab, position, null);
    }
    public static T Instantiate<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : ManagedGameObject
    {
        return Instantiate<T>((ManagedGameObject)prefab, position, rotation, parent);
    }
    public static T Instantiate<T>(T prefab, Transform parent) where T : ManagedGameObject
    {
        return Instantiate<T>((ManagedGameObject)prefab, parent);
    }
    /// <summary>
    /// Unlike the other overloads, SetParent(parent, false) keeps the local values, which places
    /// the object at the parent's origin.
    /// </summary>
    public static T Instantiate<T>(ManagedGameObject prefab, Transform parent) where T : ManagedGameObject
    {
        var instance = Instantiate<T>(prefab);
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        instance.transform.SetParent(parent, false);
        return instance;
    }
    public static T Instantiate<T>(ManagedGameObject prefab) where T : ManagedGameObject
    {
        // Lazy setup, so callers need not call Initialize first.
        if (instance.initialized == false)
            instance.InternalInitialize();

        var typeInfo = typeof(T);
        ObjectPool managedObjects = null;
        var contains = instance.TryGetPool(typeInfo, out managedObjects);

        if (contains == false)
        {
            // A fresh pool is empty; because contains is false, the reuse branch is skipped and a
            // clone is made below.
            managedObjects = new ObjectPool(16);
            instance.RegistPool(typeInfo, managedObjects);
        }

        if (contains == true)
        {
            ManagedGameObject managedGameObject = null;

            if (managedObjects.GetCount() > 0 && managedObjects.FindNotUsing(out managedGameObject))
            {
                managedGameObject.ActiveSelf = true;

                var prefabObjects = prefab.GetComponentsInChildren<ManagedGameObject>(true);
                var instanceObjects = managedGameObject.GetComponentsInChildren<ManagedGameObject>(true);
                // Prefab and instance components are paired by their position in
                // GetComponentsInChildren. Both hierarchies must therefore list the same managed
                // components in the same order.
                for(int i = 0; i < prefabObjects.Length; i++)
                {
                    var prefabObj = prefabObjects[i];
                    var instanceObj = instanceObjects[i];

                    // Each child manager is activated before OnRecycled, so the callback runs on
                    // an active object.
                    instanceObj.ActiveSelf = true;
                    instanceObj.OnRecycled(prefabObj);
                }
                return managedGameObject as T;
            }
        }

        //NOTE : 못가져왔다면 새로 생성해서 붙이자
        var newManagedGameObject = UnityEngine.Object.Instantiate(prefab).GetComponent<T>();
        managedObjects.RegistManagedObject(newManagedGameObject);
        // Every managed component in the clone, inactive ones included, gets OnInitialize, not
        // just the root.
        newManagedGameObject.GetComponentsInChildren<ManagedGameObject>(true).ToList().ForEach(e => e.OnInitialize());

        return newManagedGameObject;
    }

    /// <summary>
    /// Real destruction. Components are visited in reverse order, and each is dropped from the pool
    /// of its own type. Components with no pool or an empty pool are skipped. Any pending timer is
    /// stopped before the GameObject is destroyed.
    /// </summary>
    public static void DestroyImmediate<T>(T managedGameObject) where T : ManagedGameObject
    {
        if (instance.initialized == false)
            return;

        var objects = managedGameObject.GetComponentsInChildren<ManagedGameObject>(true);
        if (objects != null && objects.Length > 0)
        {
            foreach (var obj in objects.Reverse())
            {
                var prefabtype = obj.GetType();
                ObjectPool managedObjects = null;
                var contains = instance.TryGetPool(prefabtype, out managedObjects);

                if (contains == false)
                    continue;

                if (managedObjects.GetCount() <= 0)
                    continue;

                managedObjects.RemoveManagedObject(obj);


                if (obj.destroyHandle != null)
                {
                    instance.StopCoroutine(obj.destroyHandle);
                    obj.destroyHandle = null;
                }

                UnityEngine.Object.DestroyImmediate(obj.gameObject);
            }
        }
    }
    /// <summary>
    /// The previous timer is stopped first, so the latest call decides when the object is returned.
    /// </summary>
    public static void Destroy<T>(T managedGameObject, float time) where T : ManagedGameObject
    {
        if (managedGameObject.destroyHandle != null)
            instance.StopCoroutine(managedGameObject.destroyHandle);
        managedGameObject.destroyHandle = instance.DelayDestroy(managedGameObject, time);
        instance.StartCoroutine(managedGameObject.destroyHandle);
    }
    /// <summary>
    /// Returns the object to its pool instead of destroying it.
    /// </summary>
    public static void Destroy<T>(T managedGameObject) where T : ManagedGameObject
    {
        //NOTE : 비활성화 상태면 초기화 시킨다.
        if (instance?.initialized == false)
        {
            instance.InternalInitialize();
        }

        // Runs on inactive children too, so nested effects reset their state.
        managedGameObject.GetComponentsInChildren<ManagedGameObject>(true).ToList().ForEach(e => e.OnDisabled());

        if (managedGameObject.destroyHandle != null)
        {
            instance.StopCoroutine(managedGameObject.destroyHandle);
            managedGameObject.destroyHandle = null;
        }

        // Detaching keeps a pooled object from being destroyed along with its old parent. It also
        // means the next Instantiate sets the pose while the object has no parent.
        managedGameObject.transform.SetParent(null);
        managedGameObject.ActiveSelf = false;
    }

    #endregion

    #region 초기화
    protected override void Awake()
    {
        base.Awake();
        // Pools survive scene loads.
        DontDestroyOnLoad(this);
    }
    void InternalInitialize()
    {
        // The flag is set first because InitializeObjectsInScene calls OnInitialize. FX objects
        // then call back into Destroy, which checks it. InitializePool replaces the dictionary, so
        // a second call discards existing pools.
        initialized = true;
        InitializePool();
        InitializeObjectsInScene();
    }
    public void PurgePool()
    {
        if (m_managedPools != null && m_managedPools.Count > 0)
        {
            // A copied list is enumerated because entries are removed from the dictionary inside
            // the loop.
            foreach (var pool in m_managedPools.ToList().Reverse<KeyValuePair<System.Type, ObjectPool>>() )
            {
                var managedAssetsList = pool.Value;
                if (managedAssetsList != null && managedAssetsList.managedPool != null && managedAssetsList.managedPool.Count > 0)
                {
                    // Enumerable.Reverse buffers the sequence, so RemoveManagedObject can shrink
                    // the pool during the loop.
                    foreach (var asset in managedAssetsList.managedPool.Reverse<ManagedGameObject>())
                    {
                        if (asset.destroyHandle != null)
                        {
                            StopCoroutine(asset.destroyHandle);
                            asset.destroyHandle = null;
                        }
                        managedAssetsList.RemoveManagedObject(asset);
                        DestroyImmediate(asset, true);
                    }
                }

                m_managedPools.Remove(pool.Key);
            }
        }

        // With the dictionary gone and the flag cleared, the next Instantiate or Destroy rebuilds
        // everything.
        m_managedPools = null;
        initialized = false;
    }

    void InitializePool(int capacity = 16)
    {
        m_managedPools = new Dictionary<Type, ObjectPool>(capacity);
    }
    void InitializeObjectsInScene()
    {
        //NOTE : 이미 씬에 있는 애들은 풀로 빼놓는다.
        ManagedGameObject[] existObjects = FindObjectsOfType<ManagedGameObject>();

        if (existObjects != null && existObjects.Length > 0)
        {
            foreach (var obj in existObjects)
            {
                ObjectPool managedObjects = null;
                var typeInfo = obj.GetType();
                var contains = TryGetPool(typeInfo, out managedObjects);

                if (contains == false)
                {
                    managedObjects = new ObjectPool(16);
                    RegistPool(typeInfo, managedObjects);
                }

                managedObjects.RegistManagedObject(obj);
            }

            // OnInitialize runs in a second pass, so every scene object is already registered
            // before any callback fires.
            foreach (var obj in existObjects)
            {
                obj.OnInitialize();
            }
        }
    }
    #endregion

    #region 남은 시간 후 제거
    IEnumerator DelayDestroy<T>(T managedGameObject, float time) where T : ManagedGameObject
    {
        while (time > 0)
        {
            // Example: time 2, m_timeScale 0.5, 60 fps removes about 1/120 per frame, giving
            // roughly 240 frames, about 4 seconds.
            time -= Time.smoothDeltaTime * m_timeScale;
            yield return null;
        }

        // Returns the object to its pool, running OnDisabled.
        Destroy(managedGameObject);
    }
    #endregion

    #region 풀 관리
    bool TryGetPool(Type typeInfo, out ObjectPool pool)
    {
        return m_managedPools.TryGetValue(typeInfo, out pool);
    }
    void RegistPool(Type typeInfo, ObjectPool pool)
    {
        m_managedPools.Add(typeInfo, pool);
    }
    #endregion

    #region 풀 관리 2
    /// <summary>
    /// Returns null when no pool exists for T. With includeActivefalse false, only active instances
    /// are listed.
    /// </summary>
    List<T> GetManagedObjectsFromPool<T>(bool includeActivefalse) where T : ManagedGameObject
    {
        ObjectPool objects = null;

        if (m_managedPools != null && m_managedPools.TryGetValue(typeof(T), out objects))
        {
            if (includeActivefalse)
                return objects.managedPool.Cast<T>().ToList();
            else
                return objects.managedPool.Where(e => e.ActiveSelf).Cast<T>().ToList();
        }
        return null;
    }
    /// <summary>
    /// Returns null when no pool exists for T.
    /// </summary>
    T GetManagedObjectFromPool<T>(int index) where T : ManagedGameObject
    {
        ObjectPool objects = null;

        if (m_managedPools != null && m_managedPools.TryGetValue(typeof(T), out objects))
        {
            return objects.ElementAt(index) as T;
        }
        return null;
    }
    #endregion

    #region 게임 시간 제어
    /// <summary>
    /// The value is applied immediately, then each later event value replaces it.
    /// </summary>
    private void InternalSetTimeScaleEvents(UEventFloat events, float timeScale)
    {
        InternalSetTimeScale(timeScale);
        events.AddListener(InternalSetTimeScale);
    }
    private void InternalSetTimeScale(float timeScale)
    {
        m_timeScale = timeScale;
    }
    #endregion
}
