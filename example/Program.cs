/*
 * Drives the scripts from text. Main builds the scene and runs one frame, then passes each input
 * line to Execute. Execute splits the line into words and hands them to Run, together with the
 * text after the first word. Run maps each command onto Input, the EventSystem, CameraOrbit's
 * public methods, ManageData's public fields by reflection, or parsed APA and tracking data, and
 * frames advances the loop. An exception ends only the command that threw it and is printed as one
 * error line, so later lines still run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using DataSpace;
using Google.Protobuf;
using Simulation.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the scene, runs its first frame, then reads commands from
/// standard input, one a line, until the input ends.
/// </summary>
public static class Program
{
    /// <summary>
    /// TrackingBox and TrajectoryPoint hold public fields, not properties, and System.Text.Json
    /// skips fields unless IncludeFields is set, so without it every tracked value would read as
    /// zero.
    /// </summary>
    private static readonly JsonSerializerOptions TrackJson = new JsonSerializerOptions { IncludeFields = true };

    public static void Main()
    {
        Scene.Build();
        Player.Frame(Scene.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Runs one command; a line that can't be read prints one error line.
    /// </summary>
    public static void Execute(string line)
    {
        // Only spaces separate words, and runs of them collapse, so "frames   3" gives "frames"
        // and "3"; a tab stays inside a word.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank or all-space line is ignored without an error.
            return;
        }
        try
        {
            // rest is the line after the command word with its outer spaces trimmed, so for a line
            // like track {"ObjectId": 7} the JSON keeps its inner spaces.
            Run(words, line.Trim().Substring(words[0].Length).Trim());
        }
        catch (Exception e)
        {
            // Reflection calls wrap a thrown exception in another, so the inner message is printed
            // where there is one; a missing word shows up as an index error.
            Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
        }
    }

    private static void Run(string[] words, string rest)
    {
        switch (words[0])
        {
            case "frames":
                // The count comes from words[1]; zero or a negative count runs no frame.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Player.Frame(Scene.FrameTime);
                }
                break;
            case "key":
                // Enum.Parse takes a KeyCode name, matched case-sensitively, or its number.
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "press":
            case "release":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.SetMouseButton(words[0] == "press");
                break;
            case "move":
                Input.SetAxis("Mouse X", Number(words[1]));
                Input.SetAxis("Mouse Y", Number(words[2]));
                break;
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", Number(words[1]));
                break;
            case "ui":
                if (words[1] != "on" && words[1] != "off")
                {
                    throw new FormatException("ui takes on or off");
                }
                EventSystem.current.pointerOverGameObject = words[1] == "on";
                break;
            case "view":
                // DeclaredOnly keeps to methods that CameraOrbit itself declares, so inherited
                // ones such as StartCoroutine can't be called. Invoke passes no arguments, so a
                // method with parameters throws a parameter-count error, and an overloaded name
                // makes GetMethod throw.
                MethodInfo view = typeof(CameraOrbit).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    ?? throw new ArgumentException("no view " + words[1]);
                view.Invoke(Object.FindObjectOfType<CameraOrbit>(), null);
                break;
            case "set":
                FieldInfo field = typeof(ManageData).GetField(words[1]) ?? throw new ArgumentException("no setting " + words[1]);
                // ChangeType converts the word with invariant culture into the field's type: "set
                // Mouse_X 2.5" stores 2.5f and "set LockView true" stores true. A type that a
                // string can't convert to throws.
                field.SetValue(ManageData.instance, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "apa":
                // The whole rest is read as protobuf JSON into a new APAData, which replaces the
                // old one.
                ManageData.instance._APAData = JsonParser.Default.Parse<APAData>(rest);
                break;
            case "track":
                // The JSON literal null deserializes to null and is reported as an error rather
                // than passed on.
                TrackingBox box = JsonSerializer.Deserialize<TrackingBox>(rest, TrackJson) ?? throw new FormatException("no tracked object");
                // The box goes to the first active TrackingBoxProperty; if there is none, the call
                // fails on null and prints an error.
                Object.FindObjectOfType<TrackingBoxProperty>().DrawTrackBox(box);
                break;
            case "show":
                Show();
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    private static float Number(string word)
    {
        // Invariant culture makes "0.5" read the same under any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static string Text(float value)
    {
        // Prints at most three decimals with trailing zeros dropped: 60 gives "60" and 5.12345
        // gives "5.123".
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The screen in text: each active object with what a viewer sees of it, then the assets and
    /// ManageData's values.
    /// </summary>
    private static void Show()
    {
        // Objects that are inactive themselves, or under an inactive parent, are skipped.
        foreach (GameObject obj in Player.Objects.Where(o => o.activeInHierarchy))
        {
            Transform t = obj.transform;
            Console.WriteLine(obj.name + " position " + t.position + " euler " + t.eulerAngles + " scale " + t.localScale);
            // Transform is left out because its values are already on the object's own line.
            foreach (Component component in obj.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                string seen = component.GetType().Name;
                if (component is Camera camera)
                {
                    seen += (camera.orthographic ? " orthographic size " + Text(camera.orthographicSize) : " perspective") + " fieldOfView " + Text(camera.fieldOfView);
                }
                // The check skips a renderer whose material is null or destroyed.
                if (component is Renderer renderer && renderer.material)
                {
                    Color emission = renderer.material.GetColor("_EmissionColor");
                    // An emission colour that was never set reads as all zero and is left out, so
                    // only materials whose _EmissionColor was set print it.
                    seen += " material " + renderer.material.name + (emission.Equals(default(Color)) ? "" : " emission " + emission);
                }
                if (component is LineRenderer line)
                {
                    seen += " points" + string.Concat(Enumerable.Range(0, line.positionCount).Select(i => " " + line.GetPosition(i)));
                }
                if (component is TextMesh textMesh)
                {
                    seen += " text \"" + textMesh.text + "\"";
                }
                Console.WriteLine("  " + seen);
            }
        }
        // Assets are not GameObjects, so they are listed from Scene.Assets instead of being found
        // in the scene.
        foreach (ScriptableObject asset in Scene.Assets)
        {
            Console.WriteLine("asset " + asset.name + " (" + asset.GetType().Name + ")");
        }
        foreach (FieldInfo field in typeof(ManageData).GetFields())
        {
            // Every public field is printed through invariant culture, so the output doesn't
            // change with the locale.
            Console.WriteLine("ManageData." + field.Name + " = " + Convert.ToString(field.GetValue(ManageData.instance), CultureInfo.InvariantCulture));
        }
    }
}
