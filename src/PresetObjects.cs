/*
 * Holds the spawn points for one object type and places up to a requested number of objects on
 * them, at most one per point. createPresets visits the points in the index order returned by
 * MathHelper.getRandomNoRepeatNums. It skips points that are already used or rejected by the
 * camera's clamp-angle check, and parents each new factory object to its point with a random yaw.
 * Each placed object is counted in currentRemainCount.
 */
using UnityEngine;

public class PresetObjects : MonoBehaviour {

    public ObjectType type;

    public Transform[] positions;

    public bool[] isPosUsingList;

    public int currentRemainCount;

    void Awake()
    {
        isPosUsingList = new bool[positions.Length];
    }

    private bool canCreate(int index)
    {
        return !isPosUsingList[index] && CameraController.instance.isPosCanHitWhenClampAngle(positions[index].position);
    }

    public void clear()
    {
        for (int i = 0; i < isPosUsingList.Length; i++)
        {
            isPosUsingList[i] = false;
        }
        currentRemainCount = 0;
        FactoryController.instance.clearType(type);
    }

    public void createPresets(int presetCount)
    {
        currentRemainCount = 0;
        int[] nos = MathHelper.getRandomNoRepeatNums(positions.Length);
        for (int i = 0; i < positions.Length; i++)
        {
            int posIndex = nos[i];
            if (canCreate(posIndex))
            {
                GameObject go = FactoryController.instance.create(type, positions[posIndex].position);
                go.transform.parent = positions[posIndex];
                go.transform.localPosition = Vector3.zero;
                go.transform.eulerAngles = new Vector3(0, Random.Range(0f, 360f), 0);
                isPosUsingList[posIndex] = true;
                currentRemainCount++;
                if (currentRemainCount >= presetCount)
                {
                    break;
                }
            }

        }
    }

    /// <summary>
    /// Unlike clear, this frees the points and the count without asking FactoryController to remove
    /// any objects.
    /// </summary>
    public void reset()
    {
        for (int i = 0; i < isPosUsingList.Length; i++)
        {
            isPosUsingList[i] = false;
        }
        currentRemainCount = 0;
    }

}
