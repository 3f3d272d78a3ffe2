/*
 * A component whose Start and Update methods are empty; it holds no state.
 */
using UnityEngine;

using DataSpace;

/// <summary>
/// TrackingBox组件控制
/// </summary>
public class TrackingBoxProperty_Ladar : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {

    }
}
