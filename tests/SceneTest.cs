using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts as the example starts: fresh settings, a fresh scene, and its first frame.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        ManageData fresh = new ManageData();
        foreach (FieldInfo field in typeof(ManageData).GetFields())
        {
            field.SetValue(ManageData.instance, field.GetValue(fresh));
        }
        Scene.Build();
        Run("frames 1");
    }

    /// <summary>
    /// Runs the example's commands and returns what they printed.
    /// </summary>
    protected static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Program.Execute(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void Near(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 0.01f);
        Assert.Equal(y, actual.y, 0.01f);
        Assert.Equal(z, actual.z, 0.01f);
    }
}
