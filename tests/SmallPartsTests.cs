/*
 * Checks the small parts: the emission colour after a set number of frames, the port check logged
 * at Start, and parts that only hold data.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class SmallPartsTests : SceneTest
{
    [Fact]
    public void EmissionPulsesBetweenTheTwoReds()
    {
        Run("frames 89");
        Color emission = GameObject.FindObjectOfType<LerpMatColor>().GetComponent<Renderer>().material.GetColor("_EmissionColor");
        Assert.Equal(0.794f, emission.r, 0.002f);
        Assert.Equal(0.049f, emission.b, 0.002f);
    }

    [Fact]
    public void StartLogsWhetherPort55555IsTaken()
    {
        // A loopback listener holds port 55555, and the scene is rebuilt so that Start runs again
        // on the next frame.
        var listener = new TcpListener(IPAddress.Loopback, 55555);
        listener.Start();
        try
        {
            Scene.Build();
            Assert.Contains("端口55555已占用", Run("frames 1"));
        }
        finally
        {
            // Stopped in finally so the port is free before the second case, even if the assert
            // throws.
            listener.Stop();
        }
        Scene.Build();
        Assert.Contains("端口55555没有占用", Run("frames 1"));
    }

    [Fact]
    public void DataOnlyPartsStandInTheScene()
    {
        Assert.Same(Camera.main, Object.FindObjectOfType<MC_CreateMatCap>().screenshotCamera);
        Assert.NotNull(Object.FindObjectOfType<MC_AutoRotate>());
        Assert.NotNull(Object.FindObjectOfType<TrackingBoxProperty_Ladar>());
        Assert.IsType<LEVELMAPDATA>(Scene.Assets[0]);
        Assert.IsType<RadarActionerror>(Scene.Assets[1]);
    }
}
