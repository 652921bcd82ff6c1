/*
 * Pools scene objects built from prefabs loaded by name through DDResourcesDD. Each Spawn wrapper
 * passes a fixed name to Take, which reuses the latest parked instance of that name or
 * instantiates one. Take then resets the instance's local transform to the prefab's, moves it into
 * the caller's scene and activates it. Despawn sends an object to Return, which deactivates it and
 * parks it under the pool object. mFree holds parked instances per name, and mNames marks every
 * instance the pool made.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using RENLAVO;

// 对象池：Spawn* 按同名预制（Resources）取出实例放进调用者的场景，Despawn 回收到常驻的池对象下
public class GamePool : MonoBehaviour
{
    private static GamePool sInstance = null;
    private static GamePool Pool
    {
        get
        {
            // Unity's == also treats a destroyed pool object as null, so a new pool is built,
            // starting with empty dictionaries.
            if (sInstance == null)
            {
                sInstance = DDDontDestroy.NewDontDestroyGO("GamePool").AddComponent<GamePool>();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Used as a stack: Return appends and Take removes the last instance.
    /// </summary>
    private Dictionary<string, List<GameObject>> mFree = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Membership here, not the object's name, decides whether Return parks or destroys; entries
    /// stay while an instance is out in a scene.
    /// </summary>
    private Dictionary<GameObject, string> mNames = new Dictionary<GameObject, string>();

    #region 音效（声音开关打开才播放，播完自动回收）
    /// <summary>
    /// The source goes back to the pool by itself once it stops, so a reference kept longer may
    /// point at an instance a later spawn reuses.
    /// </summary>
    public static AudioSource SpawnButtonAudio(Component aCaller) { return SpawnSound("ButtonAudio", aCaller); }
    public static AudioSource SpawnItemAudio(Component aCaller) { return SpawnSound("ItemAudio", aCaller); }
    public static AudioSource Spawn_Store_SignIn_Item_Music(Component aCaller) { return SpawnSound("Store_SignIn_Item_Music", aCaller); }
    public static AudioSource Spawn_Gameover_Gameover_Music(Component aCaller) { return SpawnSound("Gameover_Gameover_Music", aCaller); }
    public static AudioSource Spawn_Level_X2_Music(Component aCaller) { return SpawnSound("Level_X2_Music", aCaller); }
    public static AudioSource Spawn_Level_Refresh_Music(Component aCaller) { return SpawnSound("Level_Refresh_Music", aCaller); }
    public static AudioSource Spawn_Level_Star_Music(Component aCaller) { return SpawnSound("Level_Star_Music", aCaller); }
    public static AudioSource SpawnAS1000tBoom(Component aCaller) { return SpawnSound("AS1000tBoom", aCaller); }
    public static AudioSource SpawnASLineMusic(Component aCaller) { return SpawnSound("ASLineMusic", aCaller); }
    public static AudioSource SpawnASSurpriseMusic(Component aCaller) { return SpawnSound("ASSurpriseMusic", aCaller); }
    public static AudioSource SpawnASMouseUpMusic(Component aCaller) { return SpawnSound("ASMouseUpMusic", aCaller); }
    #endregion

    #region 特效
    /// <summary>
    /// These return the ParticleSystem on the prefab's root, or null if it has none, and are never
    /// reclaimed by themselves: callers must Despawn them.
    /// </summary>
    public static ParticleSystem SpawnMyEffect_Blue(Component aCaller) { return Spawn<ParticleSystem>("MyEffect_Blue", aCaller); }
    public static ParticleSystem SpawnMyEffect_Green(Component aCaller) { return Spawn<ParticleSystem>("MyEffect_Green", aCaller); }
    public static ParticleSystem SpawnMyEffect_Red(Component aCaller) { return Spawn<ParticleSystem>("MyEffect_Red", aCaller); }
    public static ParticleSystem SpawnMyEffect_Yellow(Component aCaller) { return Spawn<ParticleSystem>("MyEffect_Yellow", aCaller); }
    public static ParticleSystem SpawnMyPSHelp粒子(Component aCaller) { return Spawn<ParticleSystem>("MyPSHelp粒子", aCaller); }
    public static ParticleSystem SpawnMyPieceYuanQuan(Component aCaller) { return Spawn<ParticleSystem>("MyPieceYuanQuan", aCaller); }
    public static ParticleSystem SpawnMyX2Effect_Green(Component aCaller) { return Spawn<ParticleSystem>("MyX2Effect_Green", aCaller); }
    public static ParticleSystem SpawnMySmoke(Component aCaller) { return Spawn<ParticleSystem>("MySmoke", aCaller); }
    public static ParticleSystem SpawnMyPS1000tBoom(Component aCaller) { return Spawn<ParticleSystem>("MyPS1000tBoom", aCaller); }
    public static ParticleSystem SpawnMyPSEffect(Component aCaller) { return Spawn<ParticleSystem>("MyPSEffect", aCaller); }
    public static ParticleSystem Spawn_Level_MyStar(Component aCaller) { return Spawn<ParticleSystem>("Level_MyStar", aCaller); }
    #endregion

    #region 引导棋子
    public static ParticleSystem Spawn_help_2(Component aCaller) { return Spawn<ParticleSystem>("help_2", aCaller); }
    public static ParticleSystem Spawn_help_4(Component aCaller) { return Spawn<ParticleSystem>("help_4", aCaller); }
    public static ParticleSystem Spawn_help_8(Component aCaller) { return Spawn<ParticleSystem>("help_8", aCaller); }
    public static ParticleSystem Spawn_help_16(Component aCaller) { return Spawn<ParticleSystem>("help_16", aCaller); }
    #endregion

    // 不是池中取出的对象直接销毁
    public static void Despawn(Component aComponent)
    {
        // A destroyed component also equals null under Unity's ==, so it is ignored.
        if (aComponent != null)
        {
            Pool.Return(aComponent.gameObject);
        }
    }

    private static T Spawn<T>(string aName, Component aCaller) where T : Component
    {
        // Unloading the caller's scene destroys the instance; GetFree and Take later drop such
        // dead entries. A null caller throws here.
        return Pool.Take(aName, aCaller.gameObject.scene).GetComponent<T>();
    }

    private static AudioSource SpawnSound(string aName, Component aCaller)
    {
        AudioSource source = Spawn<AudioSource>(aName, aCaller);
        // With audio off the source never plays, so isPlaying is false and the coroutine returns
        // it a frame later.
        if (DDPool.GetAudioEnabled())
        {
            source.Play();
        }
        Pool.StartCoroutine(Pool.ReturnAfterPlaying(source));
        return source;
    }

    private List<GameObject> GetFree(string aName)
    {
        List<GameObject> free;
        if (!mFree.TryGetValue(aName, out free))
        {
            free = new List<GameObject>();
            mFree.Add(aName, free);
        }
        // Drops instances destroyed while parked, so Take never hands out a dead object.
        free.RemoveAll(go => go == null);
        return free;
    }

    private GameObject Take(string aName, Scene aScene)
    {
        // Loaded even on reuse because its transform is copied below; a missing asset, or one that
        // is not a GameObject, leaves prefab null and Take throws.
        GameObject prefab = DDResourcesDD.Load(aName) as GameObject;
        List<GameObject> free = GetFree(aName);
        GameObject go;
        if (free.Count > 0)
        {
            go = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
            // MoveGameObjectToScene works only on root objects, so the instance must leave the
            // pool first.
            go.transform.SetParent(null, false);
        }
        else
        {
            // Dead keys are purged only here, just before a new key is added, so destroyed
            // instances don't pile up in mNames.
            foreach (GameObject destroyed in mNames.Keys.Where(key => key == null).ToList())
            {
                mNames.Remove(destroyed);
            }
            go = Instantiate(prefab);
            go.name = aName;
            mNames.Add(go, aName);
        }
        // A reused instance keeps whatever its last user left, so all three are reset; with no
        // parent, local values are world values.
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        SceneManager.MoveGameObjectToScene(go, aScene);
        go.SetActive(true);
        go.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return go;
    }

    private void Return(GameObject aGameObject)
    {
        string name;
        if (!mNames.TryGetValue(aGameObject, out name))
        {
            Destroy(aGameObject);
            return;
        }
        List<GameObject> free = GetFree(name);
        // A second Despawn of a parked object stops here, so no duplicate entry lets Take hand one
        // object to two callers.
        if (free.Contains(aGameObject))
        {
            return;
        }
        aGameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        aGameObject.SetActive(false);
        aGameObject.transform.SetParent(transform, false);
        free.Add(aGameObject);
    }

    private IEnumerator ReturnAfterPlaying(AudioSource aSource)
    {
        do
        {
            yield return null;
        }
        while (aSource != null && aSource.isPlaying);
        // A source destroyed meanwhile, for example with its scene, is dropped; after an early
        // Despawn, Return ignores this repeat through its Contains check.
        if (aSource != null)
        {
            Return(aSource.gameObject);
        }
    }
}
