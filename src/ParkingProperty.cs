/*
 * Places one parking-space mesh and its occupied marker from a ParkInfo record. UpdateParkingCar
 * copies four bounding-box corners onto the four bones of a skinned mesh, holding them at height
 * 0.01, then picks a vertical or parallel material depending on occupancy. For an occupied space
 * it centres a marker on the average of the corners and turns it to follow the edge running from
 * bone 3 to bone 0.
 */
using Simulation.Data;
using System.Collections.Generic;
using UnityEngine;

public class ParkingProperty : MonoBehaviour
{
    /// <summary>
    /// Bones that deform the space mesh. UpdateParkingCar writes indices 0 to 3, so this list and
    /// the record's BoundingBoxs both need at least four entries.
    /// </summary>
    public List<Transform> allBone = new List<Transform>();
    public Transform parkingCarOBJ;                   //显示汽车模型
    public SkinnedMeshRenderer skinnedMeshRenderer;   //mesh
    public Material material_V;      //垂直未填充状态
    public Material material_H;      //平行未填充状态
    public Material material_V_Occupied;  //垂直已填充状态
    public Material material_H_Occupied;  //平行已填充状态
    public Transform occupyStatusOBJ;      //占位OBJ
    void Start()
    {

    }

    /// <summary>
    /// 更新停车车辆
    /// </summary>
    /// <param name="parkInfo"></param>
    public void UpdateParkingCar(ParkInfo parkInfo)
    {
        #region 垂直停车位
        // A record whose type is neither vertical nor horizontal changes nothing, so bones, marker
        // and material keep their last state.
        if (parkInfo.ParkType == ParkInfo.Types.TypePark.VerticalPark)
        {
            allBone[0].position = new Vector3(parkInfo.BoundingBoxs[0].X, 0.01f, parkInfo.BoundingBoxs[0].Z);
            allBone[1].position = new Vector3(parkInfo.BoundingBoxs[1].X, 0.01f, parkInfo.BoundingBoxs[1].Z);
            // Corners 3 and 2 go to bones 2 and 3 here, so a vertical space maps corners
            // differently from a parallel one.
            allBone[2].position = new Vector3(parkInfo.BoundingBoxs[3].X, 0.01f, parkInfo.BoundingBoxs[3].Z);
            allBone[3].position = new Vector3(parkInfo.BoundingBoxs[2].X, 0.01f, parkInfo.BoundingBoxs[2].Z);

            if (parkInfo.Status == ParkInfo.Types.OccupyStatus.Occupied)
            {
                float tempangle;
                // Heading in degrees of the edge from bone 3 to bone 0 on the ground plane. A
                // difference of x 0, z 1 gives 90, so the marker turns to -90 + 270 = 180.
                tempangle = Mathf.Atan2(allBone[0].position.z - allBone[3].position.z, allBone[0].position.x - allBone[3].position.x) * 180f / Mathf.PI;

                occupyStatusOBJ.position = (allBone[0].position + allBone[1].position + allBone[2].position + allBone[3].position) / 4;
                occupyStatusOBJ.transform.localEulerAngles = new Vector3(0, -1 * tempangle + 270, 0);
                occupyStatusOBJ.gameObject.SetActive(true);

                skinnedMeshRenderer.material = material_V_Occupied;
            }
            else
            {
                occupyStatusOBJ.gameObject.SetActive(false);
                skinnedMeshRenderer.material = material_V;
            }

        }
        #endregion

        #region 水平停车位
        if (parkInfo.ParkType == ParkInfo.Types.TypePark.HorizontalPark)
        {
            // Parallel spaces rotate the mapping: bones 0 to 3 take corners 2, 0, 1 and 3.
            allBone[0].position = new Vector3(parkInfo.BoundingBoxs[2].X, 0.01f, parkInfo.BoundingBoxs[2].Z);
            allBone[1].position = new Vector3(parkInfo.BoundingBoxs[0].X, 0.01f, parkInfo.BoundingBoxs[0].Z);
            allBone[2].position = new Vector3(parkInfo.BoundingBoxs[1].X, 0.01f, parkInfo.BoundingBoxs[1].Z);
            allBone[3].position = new Vector3(parkInfo.BoundingBoxs[3].X, 0.01f, parkInfo.BoundingBoxs[3].Z);
            occupyStatusOBJ.position = (allBone[0].position + allBone[1].position + allBone[2].position + allBone[3].position) / 4;

            if (parkInfo.Status == ParkInfo.Types.OccupyStatus.Occupied)
            {
                float tempangle;
                tempangle = Mathf.Atan2(allBone[0].position.z - allBone[3].position.z, allBone[0].position.x - allBone[3].position.x) * 180f / Mathf.PI;

                occupyStatusOBJ.position = (allBone[0].position + allBone[1].position + allBone[2].position + allBone[3].position) / 4;
                // The same 90 degree edge gives -90 + 90 = 0 here, which is 180 degrees off from
                // the vertical case.
                occupyStatusOBJ.transform.localEulerAngles = new Vector3(0, -1 * tempangle + 90, 0);
                occupyStatusOBJ.gameObject.SetActive(true);

                skinnedMeshRenderer.material = material_H_Occupied;
            }
            else
            {

                occupyStatusOBJ.gameObject.SetActive(false);
                skinnedMeshRenderer.material = material_H;
            }
        }
        #endregion
    }
}
