using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of inactive copies of the block, gem, memory marker, HUD label and particle prefabs. Each
/// Get hands back the Transform of an inactive copy, growing the pool when all are in use; the
/// caller places and activates it.
/// </summary>
public class csObjectPool : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public GameObject pooledObject;
        public int amount;
        private List<GameObject> objects = new List<GameObject>();

        public void Fill()
        {
            for (int i = 0; i < amount; i++) Add();
        }

        GameObject Add()
        {
            GameObject go = Instantiate(pooledObject) as GameObject;
            go.SetActive(false);
            objects.Add(go);
            return go;
        }

        public Transform Get()
        {
            GameObject go = objects.Find(o => !o.activeSelf);
            return (go ? go : Add()).transform;
        }
    }

    private static csObjectPool inst;
    public static csObjectPool Inst
    {
        get { return inst; }
    }

    public Pool blockPool;
    public Pool gemPool;
    public Pool memoryPool;
    public Pool hudPool;
    public Pool[] particlePools;

    void Awake()
    {
        inst = this;
        blockPool.Fill();
        gemPool.Fill();
        memoryPool.Fill();
        hudPool.Fill();
        foreach (Pool pool in particlePools) pool.Fill();
    }

    public Transform GetBlock() { return blockPool.Get(); }
    public Transform GetGem() { return gemPool.Get(); }
    public Transform GetMemory() { return memoryPool.Get(); }
    public Transform GetHUD() { return hudPool.Get(); }
    public Transform GetParticle(int index) { return particlePools[index].Get(); }
}
