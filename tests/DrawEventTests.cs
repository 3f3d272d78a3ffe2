using System.Linq;
using Xunit;

public class DrawEventTests : SceneTest
{
    /// <summary>
    /// The larger axis past 50 px decides the direction, and a tie counts as vertical.
    /// </summary>
    [Theory]
    [InlineData("release 200 120", "右滑")]
    [InlineData("release 20 150", "左滑")]
    [InlineData("release 130 180", "上滑")]
    [InlineData("release 160 40", "下滑")]
    [InlineData("release 140 140", "")]
    public void SwipeLogsItsDirection(string release, string direction)
    {
        string log = Run("press 100 100", "frames 1", release, "frames 1");
        Assert.Equal(direction, string.Concat(new[] { "右滑", "左滑", "上滑", "下滑" }.Where(log.Contains)));
    }
}
