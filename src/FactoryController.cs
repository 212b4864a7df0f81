using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the level's objects from the scene's prefab for each ObjectType, and keeps them by type.
/// </summary>
public class FactoryController : MonoInstance<FactoryController>
{
    public GameObject[] prefabs;
    private List<GameObject> objects = new List<GameObject>();
    private List<ObjectType> objectTypes = new List<ObjectType>();

    public GameObject create(ObjectType type, Vector3 pos)
    {
        GameObject go = Object.Instantiate(prefabs[(int) type]) as GameObject;
        go.transform.position = pos;
        objects.Add(go);
        objectTypes.Add(type);
        return go;
    }

    public void clearType(ObjectType type)
    {
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            if (objectTypes[i] == type)
            {
                Object.Destroy(objects[i]);
                objects.RemoveAt(i);
                objectTypes.RemoveAt(i);
            }
        }
    }
}
