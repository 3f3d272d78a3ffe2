/*
 * Presses a movement key and runs frames, then checks that the rolling block turned a quarter turn
 * about a ground edge, landed on the expected cells and moved its two ground pivots.
 */
using UnityEngine;
using Xunit;

public class RollCubeTests : SceneTest
{
    /// <summary>
    /// From standing at the origin, each key lays the block flat beyond one edge and moves the
    /// pivots to the new footprint.
    /// </summary>
    [Theory]
    [InlineData("W", 1, 0, 2, 0, 2.5f, 0.5f, 0.5f, -0.5f, 0, 270)]
    [InlineData("S", -1, 0, -2, 0, -0.5f, 0.5f, -2.5f, -0.5f, 0, 90)]
    [InlineData("A", 0, 1, 0, 2, 0.5f, 2.5f, -0.5f, 0.5f, 90, 0)]
    [InlineData("D", 0, -1, 0, -2, 0.5f, -0.5f, -0.5f, -2.5f, 270, 0)]
    public void KeyRollsTheBlockAQuarterTurnAboutTheGroundPivot(string key, float x0, float z0, float x1, float z1, float ax, float az, float bx, float bz, float turnX, float turnZ)
    {
        RollCube roll = Object.FindObjectOfType<RollCube>();
        string log = Run("key " + key, "frames 70");
        // For W the block lies along x over cells 1 and 2, so its footprint spans x 0.5 to 2.5 and
        // z −0.5 to 0.5, and pivots A (2.5, 0.5) and B (0.5, −0.5) are its opposite corners.
        Near(x0, 0.5f, z0, roll.playerGroupBoxs[0].position);
        Near(x1, 0.5f, z1, roll.playerGroupBoxs[1].position);
        Near(turnX, 0, turnZ, roll.playerGroupBoxs[0].eulerAngles);
        Near(ax, 0, az, roll.pointA.position);
        Near(bx, 0, bz, roll.pointB.position);
        Assert.Equal(status.horizontal, roll.status);
        Assert.EndsWith("水平状态\n", log.Replace("\r", ""));
    }

    [Fact]
    public void KeyDuringARollIsIgnoredAndTheNextRollStandsTheBlockUp()
    {
        RollCube roll = Object.FindObjectOfType<RollCube>();
        // A is pressed 10 frames into the W roll and has no effect; the 70 frames in all match one
        // roll in the theory above.
        Run("key W", "frames 10", "key A", "frames 60");
        Near(1, 0.5f, 0, roll.playerGroupBoxs[0].position);
        Run("key W", "frames 70");
        // Rolling on past the edge at x 2.5 stands the block up over cell 3, one box above the
        // other.
        Near(3, 1.5f, 0, roll.playerGroupBoxs[0].position);
        Near(3, 0.5f, 0, roll.playerGroupBoxs[1].position);
        Assert.Equal(status.vertical, roll.status);
    }
}
