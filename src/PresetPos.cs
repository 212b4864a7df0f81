/*
 * Marks an object with a CarDirection value set in the inspector.
 */
using UnityEngine;

public class PresetPos : MonoBehaviour {

    public CarDirection atCarDirection;

}
