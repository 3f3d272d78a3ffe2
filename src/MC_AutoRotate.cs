/*
 * Holds only a public rotation vector set in the inspector and defines no Unity callbacks.
 */
using UnityEngine;
public class MC_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;
}
