/*
 * Feeds tracked-object messages through the track command and checks how the box, car model, label
 * and trajectory line come out, with settings switched by set and view commands. Each message
 * carries one shared box after the test's own fields: id 7, centre (1, 2, 0.5), size 4.5 × 1.8 ×
 * 1.5, yaw 0.5. Repeated Track calls find the same TrackingBoxProperty, so a reference taken early
 * shows the effect of later messages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackingBoxTests : SceneTest
{
    private const string Box = "\"ObjectId\":7,\"CenterX\":1,\"CenterY\":2,\"CenterZ\":0.5,\"Length\":4.5,\"Width\":1.8,\"Height\":1.5,\"Yaw\":0.5";
    private const string Path = ",\"trajectoryPoint\":[{\"X\":1,\"Y\":3},{\"X\":1,\"Y\":4},{\"X\":1,\"Y\":5},{\"X\":1,\"Y\":6},{\"X\":1,\"Y\":7},{\"X\":1,\"Y\":8}]";

    /// <summary>
    /// A comma always follows the given fields, so each caller passes at least one field.
    /// </summary>
    private static TrackingBoxProperty Track(string fields)
    {
        Run("track {" + fields + "," + Box + "}");
        return Object.FindObjectOfType<TrackingBoxProperty>();
    }

    /// <summary>
    /// Gives null when there is no material, so an assert then fails on the value instead of
    /// throwing.
    /// </summary>
    private static string Material(Component component)
    {
        return component.GetComponent<MeshRenderer>().material?.name;
    }

    [Fact]
    public void DrawsBoxCarLabelAndPath()
    {
        Run("view Switch_View_Top_100", "set Is_ShowTrackTrajectory true", "set Is_TrackingBox_Show_TypeTag true");
        TrackingBoxProperty track = Track("\"dataType\":0,\"ClassificationType\":1" + Path);
        Transform box = track.TrackBox.transform;
        // The centre maps as (−CenterX, CenterZ, −CenterY), so (1, 2, 0.5) becomes (−1, 0.5, −2),
        // and the scale is (Length, Width, Height).
        Near(-1, 0.5f, -2, box.localPosition);
        Near(4.5f, 1.8f, 1.5f, box.localScale);
        // 0.5 rad is 28.648°, and 331.352 is 360 − 28.648; the car's 61.352 is 90 − 28.648.
        Near(270, 331.352f, 0, box.localEulerAngles);
        Assert.Equal("ClassificationType_1", Material(box));
        Assert.Same(track.AllCarType[1], track.CarPrefab);
        Assert.Equal(new[] { false, true, false, false, false }, track.AllCarType.Select(c => c.gameObject.activeSelf));
        Near(-1, -0.5f, -2, track.CarPrefab.localPosition);
        Near(0, 61.352f, 0, track.CarPrefab.localEulerAngles);
        Assert.Equal("C", track.ID_text.text);
        Assert.True(track.ID_text.gameObject.activeSelf);
        Near(-1, 2, -2, track.textParent.localPosition);
        Near(4, 4, 4, track.ID_text.transform.localScale);
        // Seven positions for six path points; the last maps path point (1, 8) as (−1, 0.5, −8),
        // the same axis swap as the centre.
        Assert.Equal(7, track.lineRenderer.positionCount);
        Near(-1, 0.5f, -8, track.lineRenderer.GetPosition(6));
    }

    /// <summary>
    /// moving_status 2 overrides dataType 0's material; dataType 9 gets the same material as 1, and
    /// ghost_type 13 the same as dataType 3.
    /// </summary>
    [Theory]
    [InlineData("\"dataType\":0,\"moving_status\":2", "obstaclesObj_mat3")]
    [InlineData("\"dataType\":1", "ClassificationType_lidertype1")]
    [InlineData("\"dataType\":2", "datatype_2")]
    [InlineData("\"dataType\":3", "datatype_3")]
    [InlineData("\"dataType\":4,\"ghost_type\":0", "ClassificationType_dataType2_0")]
    [InlineData("\"dataType\":4,\"ghost_type\":2", "ghost4_12_mat")]
    [InlineData("\"dataType\":4,\"ghost_type\":6", "datatype_4")]
    [InlineData("\"dataType\":4,\"ghost_type\":13", "datatype_3")]
    [InlineData("\"dataType\":5", "datatype_5")]
    [InlineData("\"dataType\":6", "datatype_6")]
    [InlineData("\"dataType\":7", "datatype_7")]
    [InlineData("\"dataType\":9", "ClassificationType_lidertype1")]
    public void BoxMaterialByDataTypeAndGhostType(string fields, string material)
    {
        Assert.Equal(material, Material(Track(fields).TrackBox.transform));
    }

    [Fact]
    public void CarModelByClassificationType()
    {
        TrackingBoxProperty track = Track("\"dataType\":0,\"ClassificationType\":3");
        Assert.Equal(new[] { false, false, false, true, false }, track.AllCarType.Select(c => c.gameObject.activeSelf));
        // An unlisted ClassificationType such as 5 selects model 0.
        Assert.Same(track.AllCarType[0], Track("\"dataType\":0,\"ClassificationType\":5").CarPrefab);
        Track("\"dataType\":0,\"ClassificationType\":3");
        Track("\"dataType\":0,\"ClassificationType\":9");
        Assert.Equal(new[] { true, false, false, true, false }, track.AllCarType.Select(c => c.gameObject.activeSelf));
    }

    [Fact]
    public void LabelShowsTheIdOrTheTypeLetterAsTheFlagsSay()
    {
        Run("set Is_TrackingBox_Show_ObjID true");
        TrackingBoxProperty track = Track("\"dataType\":0,\"ClassificationType\":4" + Path);
        // The ObjID flag alone shows the id 7, and the line stays hidden until the trajectory flag
        // is set.
        Assert.Equal(("7", true, false), (track.ID_text.text, track.ID_text.gameObject.activeSelf, track.lineRenderer.gameObject.activeSelf));
        Run("set Is_ShowTrackTrajectory true");
        Run("set Is_TrackingBox_Show_TypeTag true");
        // For dataType 4 with both flags on the text is empty; turning ObjID off leaves the letter
        // P.
        Assert.Equal("", Track("\"dataType\":4,\"ClassificationType\":4" + Path).ID_text.text);
        Run("set Is_TrackingBox_Show_ObjID false");
        Assert.Equal("P", Track("\"dataType\":4,\"ClassificationType\":4" + Path).ID_text.text);
        Assert.Equal("", Track("\"dataType\":1,\"ClassificationType\":4").ID_text.text);
        Run("set Is_TrackingBoxLidar_Show_ObjID true");
        Assert.Equal("7", Track("\"dataType\":1,\"ClassificationType\":4").ID_text.text);
    }

    [Fact]
    public void VisibilityFlagsPerDataType()
    {
        Run("set Is_DisPlay_Car0 false", "set Is_DisPlay_TrackingBox_type0 false");
        TrackingBoxProperty track = Track("\"dataType\":0" + Path);
        Assert.Equal((false, false, false, 0), (track.CarPrefab.gameObject.activeSelf, track.TrackBox.activeSelf, track.lineRenderer.gameObject.activeSelf, track.lineRenderer.positionCount));
        // moving_status 2 shows the box despite the type-0 flag; Is_DisPlay_FreeSpaceSOD decides
        // it instead.
        Track("\"dataType\":0,\"moving_status\":2");
        Assert.True(track.TrackBox.activeSelf);
        Run("set Is_DisPlay_FreeSpaceSOD false");
        Track("\"dataType\":0,\"moving_status\":2");
        Assert.False(track.TrackBox.activeSelf);

        Track("\"dataType\":1");
        Assert.Equal((true, true, true), (track.CarPrefab.gameObject.activeSelf, track.TrackBox.activeSelf, track.ID_text.gameObject.activeSelf));
        // dataType 1 follows Is_DisPlay_Car and Is_DisPlay_TrackingBox, and turning them off hides
        // the label as well.
        Run("set Is_DisPlay_Car false", "set Is_DisPlay_TrackingBox false");
        Track("\"dataType\":1");
        Assert.Equal((false, false, false), (track.CarPrefab.gameObject.activeSelf, track.TrackBox.activeSelf, track.ID_text.gameObject.activeSelf));

        Track("\"dataType\":2");
        Assert.Equal((false, true, false), (track.CarPrefab.gameObject.activeSelf, track.TrackBox.activeSelf, track.ID_text.gameObject.activeSelf));
    }

    [Fact]
    public void LabelSizeAndTurnByViewDistance()
    {
        Run("view Switch_View_Top_400");
        TrackingBoxProperty track = Track("\"dataType\":0");
        // At view distance 400 the label scale is 10 and it turns like the top camera; in the
        // perspective view it is 1.5 and takes the camera's world turn (20, 232, 0).
        Near(10, 10, 10, track.ID_text.transform.localScale);
        Near(90, 270, 0, track.textParent.localEulerAngles);
        Run("view Switch_View_Persp", "frames 1");
        Track("\"dataType\":0");
        Near(1.5f, 1.5f, 1.5f, track.ID_text.transform.localScale);
        Near(20, 232, 0, track.textParent.eulerAngles);
    }

    [Fact]
    public void TransparentCarMaterialsAndBackByDataType()
    {
        Run("set Is_TransparencyCar true");
        TrackingBoxProperty track = Track("\"dataType\":1");
        Assert.All(track.AllCarType, car => Assert.Equal("CarCommonTransparency", Material(car)));
        Run("set Is_TransparencyCar false");
        Track("\"dataType\":1");
        // With transparency off, each model gets its own material, and which set appears depends
        // on the dataType of the message: CarMaterial for 1, CarMatrader for 2.
        Assert.Equal(new[] { "CarMaterial_3", "CarMaterial_1", "CarMaterial_2", "CarMaterial_3", "CarMaterial_3" }, track.AllCarType.Select(Material));
        Run("set Is_TransparencyCar true");
        Track("\"dataType\":1");
        Run("set Is_TransparencyCar false");
        Track("\"dataType\":2");
        Assert.Equal(new[] { "CarMatrader_3", "CarMatrader_1", "CarMatrader_2", "CarMatrader_3", "CarMatrader_3" }, track.AllCarType.Select(Material));
    }
}
