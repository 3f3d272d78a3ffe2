/*
 * Sends parking-slot messages through the apa command and checks the slots drawn for them: corner
 * bones, the occupied marker's place and turn, the material, and how slots are reused or hidden as
 * the list changes. Each park's JSON comes from the two templates, with TYPE and STATUS replaced
 * per test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ApaTests : SceneTest
{
    private const string Vertical = "{\"parkType\":\"VERTICAL_PARK\",\"status\":\"STATUS\",\"boundingBoxs\":[{\"x\":0,\"z\":0},{\"x\":2,\"z\":1},{\"x\":-1,\"z\":2},{\"x\":1,\"z\":3}]}";
    private const string Horizontal = "{\"parkType\":\"TYPE\",\"status\":\"STATUS\",\"boundingBoxs\":[{\"x\":10,\"z\":0},{\"x\":16,\"z\":0},{\"x\":10,\"z\":2.5},{\"x\":16,\"z\":2.5}]}";

    /// <summary>
    /// Runs two frames after the message and returns the parking slots found; the tests expect that
    /// count to follow the length of the last list sent.
    /// </summary>
    private static ParkingProperty[] Slots(params string[] parks)
    {
        Run("apa {\"apaParks\":[" + string.Join(",", parks) + "]}", "frames 2");
        return Object.FindObjectsOfType<ParkingProperty>();
    }

    /// <summary>
    /// Takes x,z pairs for bones 0 to 3 in order, with y always expected near 0.01; for example (0,
    /// 0, 2, 1, ...) checks bone 0 at (0, 0.01, 0) and bone 1 at (2, 0.01, 1).
    /// </summary>
    private static void Corners(ParkingProperty slot, params float[] xz)
    {
        for (int i = 0; i < 4; i++)
        {
            Near(xz[2 * i], 0.01f, xz[2 * i + 1], slot.allBone[i].position);
        }
    }

    [Fact]
    public void DrawsOneSlotPerParkWithCornersMarkerAndMaterial()
    {
        ParkingProperty[] slots = Slots(Vertical.Replace("STATUS", "OCCUPIED"), Horizontal.Replace("TYPE", "HORIZONTAL_PARK").Replace("STATUS", "FREE"));
        // The parent holds 50 children although only two parks were sent.
        Assert.Equal(50, GameObject.FindObjectOfType<FeatureAPA>().apaParentObj.transform.childCount);
        Assert.Equal(2, slots.Length);
        // The last two corners come back swapped: the park lists (-1,2) before (1,3), but the
        // bones hold (1,3) before (-1,2).
        Corners(slots[0], 0, 0, 2, 1, 1, 3, -1, 2);
        Assert.True(slots[0].occupyStatusOBJ.gameObject.activeSelf);
        // The marker sits at the corners' mean: x (0+2-1+1)/4 = 0.5, z (0+1+2+3)/4 = 1.5; the yaw
        // 333.435 is 360 − 26.565, the angle of the edge from (0,0) to (2,1).
        Near(0.5f, 0.01f, 1.5f, slots[0].occupyStatusOBJ.position);
        Assert.Equal(333.435f, slots[0].occupyStatusOBJ.localEulerAngles.y, 0.01f);
        Assert.Equal("material_V_Occupied", slots[0].skinnedMeshRenderer.material.name);
        Corners(slots[1], 10, 2.5f, 10, 0, 16, 0, 16, 2.5f);
        Assert.False(slots[1].occupyStatusOBJ.gameObject.activeSelf);
        Assert.Equal("material_H", slots[1].skinnedMeshRenderer.material.name);
    }

    [Fact]
    public void StatusPicksMarkerAndMaterialAndAnUnknownTypeKeepsItsSlot()
    {
        Slots(Vertical.Replace("STATUS", "OCCUPIED"), Horizontal.Replace("TYPE", "HORIZONTAL_PARK").Replace("STATUS", "OCCUPIED"));
        // The unknown type leaves slot 1 as the first call drew it, so it keeps the occupied
        // marker and material although this call sends FREE.
        ParkingProperty[] slots = Slots(Vertical.Replace("STATUS", "FREE"), Horizontal.Replace("TYPE", "UNKNOWN_PARK").Replace("STATUS", "FREE"));
        Assert.False(slots[0].occupyStatusOBJ.gameObject.activeSelf);
        Assert.Equal("material_V", slots[0].skinnedMeshRenderer.material.name);
        Corners(slots[1], 10, 2.5f, 10, 0, 16, 0, 16, 2.5f);
        Assert.True(slots[1].occupyStatusOBJ.gameObject.activeSelf);
        Near(13, 0.01f, 1.25f, slots[1].occupyStatusOBJ.position);
        Assert.Equal(270f, slots[1].occupyStatusOBJ.localEulerAngles.y, 0.01f);
        Assert.Equal("material_H_Occupied", slots[1].skinnedMeshRenderer.material.name);
    }

    [Fact]
    public void FewerParksHideTheRestAndAnEmptyListHidesAll()
    {
        string free = Vertical.Replace("STATUS", "FREE");
        Slots(free, free, free);
        Assert.Single(Slots(free));
        Assert.Empty(Slots());
    }
}
