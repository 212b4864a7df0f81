/*
 * Instantiates UI prefabs for screens. createUI loads a prefab by name from Resources or takes one
 * directly, activates the copy, parents it under the given transform and remembers it in ojUI.
 * When GameController.isLog is set, load and instantiate times are logged. destroyUI destroys the
 * remembered object, unloads unused assets and forces a garbage collection.
 */
using System;
using UnityEngine;

public class UICreator
{
    private GameObject ojUI;

    public GameObject createUI(Transform parent, string UIPrefabName)
    {
        float startTime = Time.realtimeSinceStartup;
        if (GameController.isLog)
        {
            Debug.Log("resouce load start time:" + startTime);
        }
        UnityEngine.Object res = Resources.Load(UIPrefabName, typeof(GameObject));
        if (GameController.isLog)
        {
            Debug.Log("resouce load end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - startTime));
        }
        // A missing prefab logs a warning and returns null, so callers must check the result.
        if (res == null)
        {
            Debug.LogWarning("forget make a " + UIPrefabName + " prefab in Resources folder");
            return null;
        }
        startTime = Time.realtimeSinceStartup;
        if (GameController.isLog)
        {
            Debug.Log("Instantiate start time:" + startTime);
        }
        // Only the last created object is remembered, so destroyUI destroys only that one.
        this.ojUI = UnityEngine.Object.Instantiate(res) as GameObject;
        // Activates the whole hierarchy, including children saved inactive in the prefab.
        this.ojUI.SetActiveRecursively(true);
        if (GameController.isLog)
        {
            Debug.Log("Instantiate end time:" + Time.realtimeSinceStartup + " | time:" + (Time.realtimeSinceStartup - startTime));
        }
        if (this.ojUI != null)
        {
            this.ojUI.transform.parent = parent;
        }
        else
        {
            Debug.LogWarning("create " + parent.name + " UI failed");
        }
        return this.ojUI;
    }
    
    public GameObject createUI(Transform parent, GameObject uiPrefab)
    {
        this.ojUI = UnityEngine.Object.Instantiate(uiPrefab) as GameObject;
        if (this.ojUI != null)
        {
            this.ojUI.transform.parent = parent;
        }
        else
        {
            Debug.LogWarning("create " + parent.name + " UI failed");
        }
        return this.ojUI;
    }

    public void destroyUI()
    {
        UnityEngine.Object.Destroy(this.ojUI);
        this.ojUI = null;
        // Unloading assets and forcing a collection can both be slow, so this call is costly.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
