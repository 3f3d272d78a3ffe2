/*
 * Drives the orbit camera through view presets, mouse drags and scrolling, and checks the main
 * camera's pose and projection and the shared settings in ManageData. A behaviour on an object
 * named PointCloud records the float sent to Switch_testMesh, so the point-size value can be read
 * back.
 */
using UnityEngine;
using Xunit;

public class CameraOrbitTests : SceneTest
{
    /// <summary>
    /// Receives what SingletonManager sends by name, as the point-cloud parts do.
    /// </summary>
    private class MeshLevel : MonoBehaviour
    {
        public float level;

        private void Switch_testMesh(float value)
        {
            level = value;
        }
    }

    /// <summary>
    /// Read anew on each use, so every check sees the pose after the latest frame.
    /// </summary>
    private static Transform Pose => Camera.main.transform;

    [Fact]
    public void ViewPresetsSetPoseProjectionAndSettings()
    {
        MeshLevel mesh = new GameObject("PointCloud").AddComponent<MeshLevel>();
        Run("view Switch_View_Top_100");
        // The value is 0.3 right after the command; one frame later it has become 0.263.
        Assert.Equal(0.3f, mesh.level);
        Run("frames 1");
        Near(-41, 50, 0, Pose.position);
        Near(90, 270, 0, Pose.eulerAngles);
        Assert.True(Camera.main.orthographic);
        Assert.Equal(78f, Camera.main.orthographicSize);
        Assert.Equal(0.263f, mesh.level, 0.001f);
        // View3D_2D, LockView and ViewDistanceStatus are compared together as one tuple.
        Assert.Equal((2, true, 100), (ManageData.instance.View3D_2D, ManageData.instance.LockView, ManageData.instance.ViewDistanceStatus));

        Run("view Switch_View_Right", "frames 1");
        Near(10, 270, 0, Pose.eulerAngles);
        Near(-2.03f, 1.597f, 0, Pose.position);
        Assert.False(Camera.main.orthographic);
        Assert.Equal(45f, Camera.main.fieldOfView);
        Assert.Equal((3, false, 2), (ManageData.instance.View3D_2D, ManageData.instance.LockView, ManageData.instance.ViewDistanceStatus));
    }

    [Fact]
    public void DragOrbitsWithInertiaAndPitchHeldInLimits()
    {
        CameraOrbit orbit = Object.FindObjectOfType<CameraOrbit>();
        Run("view Switch_View_Persp", "press 10 10", "move 10 -1000", "frames 1");
        // The 1000 px vertical move carries pitch past its upper limit, so 80 is the held value.
        Near(80, 262.5f, 0, Pose.eulerAngles);
        Assert.True(orbit.Point_objTag.gameObject.activeSelf);
        Run("frames 1");
        // No new input arrives in this frame, yet yaw keeps growing from 262.5: that is the
        // inertia.
        Assert.Equal(290.46f, Pose.eulerAngles.y, 0.01f);
        Run("release 10 10", "frames 120");
        // Once 120 frames have passed after release, the pivot marker is hidden again.
        Assert.False(orbit.Point_objTag.gameObject.activeSelf);

        // Pitch 80 + 340 is wrapped to 60 before it is held in the limits.
        Run("press 10 10", "move 0 -3400", "frames 1");
        Assert.Equal(60f, Pose.eulerAngles.x, 0.01f);
    }

    [Fact]
    public void ZoomHeldInDistanceLimitsAndTopViewSizeFollowsDistance()
    {
        Run("view Switch_View_Persp", "scroll -100", "frames 1");
        // Stepping forward by the distance lands on the pivot (-7, 3.9, 3.9) both times, so 400 is
        // the farthest zoom and 0.5 the nearest.
        Near(-7, 3.9f, 3.9f, Pose.position + Pose.forward * 400);
        Assert.Equal(1f, ManageData.instance.PointCloudSize, 0.001f);
        Run("scroll 100", "frames 1");
        Near(-7, 3.9f, 3.9f, Pose.position + Pose.forward * 0.5f);

        Run("view Switch_View_Top", "scroll -1", "frames 1");
        // In the top view, scrolling changes the orthographic size instead, and the point-cloud
        // size follows it.
        Assert.Equal(35f, Camera.main.orthographicSize);
        Assert.Equal(0.136f, ManageData.instance.PointCloudSize, 0.001f);
    }

    [Fact]
    public void LockedTopViewAndPointerOverUiHoldTheCamera()
    {
        // The top view is locked, so the drag leaves its preset pose unchanged.
        Run("view Switch_View_Top", "press 10 10", "move 10 10", "frames 2");
        Near(0, 50, 0, Pose.position);
        Near(90, 270, 0, Pose.eulerAngles);

        // With the pointer over UI, the drag and the scroll both leave the perspective preset
        // pose, and the pivot marker stays hidden.
        Run("release 10 10", "view Switch_View_Persp", "frames 1", "ui on", "press 10 10", "move 10 10", "scroll 1", "frames 2");
        Near(20, 232, 0, Pose.eulerAngles);
        Near(15.585f, 14.332f, 21.545f, Pose.position);
        Assert.False(Object.FindObjectOfType<CameraOrbit>().Point_objTag.gameObject.activeSelf);
    }
}
