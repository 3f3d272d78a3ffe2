/*
 * Builds in code the objects and wiring that the scripts look up at run time. The manager
 * singletons come first, then the camera with its orbit parts, the parking-slot template, the
 * tracked-object display, the rolling boxes, the remaining scripts and the data assets. Build
 * fills each script's public fields before any frame runs. Child nests helper objects so that
 * their activity follows the parent, and NameMaterials gives material fields named materials so
 * that Show can tell them apart.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene that the scripts expect, built in plain code as a Unity scene would hold it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Seconds of one frame.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// The data assets, made as the editor's asset menu makes them.
    /// </summary>
    public static ScriptableObject[] Assets;

    /// <summary>
    /// Clears the scene and builds it anew; no frame has run yet.
    /// </summary>
    public static void Build()
    {
        Player.Clear();
        // The managers are made first, so an Instance lookup finds these objects instead of making
        // a new GameObject of its own.
        new GameObject("SingletonManager").AddComponent<SingletonManager>();
        NameMaterials(new GameObject("ManagerTrackingBoxMat").AddComponent<ManagerTrackingBoxMat>());
        // Program's ui command reads EventSystem.current, so without this object that command
        // would fail on null.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.AddComponent<Camera>();
        CameraOrbit orbit = cameraObject.AddComponent<CameraOrbit>();
        orbit.target = new GameObject("CameraTarget").transform;
        orbit.Point_objTag = new GameObject("Point_objTag").AddComponent<RawImage>();
        orbit.Point_objTag.gameObject.SetActive(false);
        orbit.P_Tag_point = new GameObject("P_Tag_point").transform;
        orbit.fitpoingt = new GameObject("fitpoingt").transform;
        orbit.distanceMax = 400f;

        FeatureAPA apa = new GameObject("FeatureAPA").AddComponent<FeatureAPA>();
        apa.apaParentObj = new GameObject("APAParent");
        apa.apaPrefab = new GameObject("ParkingSlot");
        // The template is inactive, so FindObjectsOfType misses it and its behaviours get no
        // OnEnable; Instantiate gives each copy the template's activeSelf.
        apa.apaPrefab.SetActive(false);
        ParkingProperty slot = apa.apaPrefab.AddComponent<ParkingProperty>();
        // The slot gets four bone children, Bone0 to Bone3, in that order.
        for (int i = 0; i < 4; i++)
        {
            slot.allBone.Add(Child("Bone" + i, apa.apaPrefab).transform);
        }
        slot.parkingCarOBJ = Child("ParkingCar", apa.apaPrefab).transform;
        slot.skinnedMeshRenderer = Child("SlotMesh", apa.apaPrefab).AddComponent<SkinnedMeshRenderer>();
        // Names only ParkingProperty's own public Material fields; the SlotMesh renderer's
        // material stays null, so Show prints no material for it.
        NameMaterials(slot);
        slot.occupyStatusOBJ = Child("OccupyStatus", apa.apaPrefab).transform;

        // Built inactive and activated once its parts are set, as a loaded scene runs OnEnable.
        GameObject trackObject = new GameObject("TrackingBoxProperty");
        trackObject.SetActive(false);
        // AddComponent on an inactive object calls no OnEnable, so the only call comes with
        // SetActive(true), after every field below is set.
        TrackingBoxProperty track = trackObject.AddComponent<TrackingBoxProperty>();
        track.TrackBox = Child("TrackBox", trackObject);
        track.TrackBox.AddComponent<MeshRenderer>();
        for (int i = 0; i < 5; i++)
        {
            track.AllCarType.Add(Child("Car" + i, trackObject).AddComponent<MeshRenderer>().transform);
        }
        // The first car model serves as CarPrefab and lends its MeshRenderer as CarMR.
        track.CarPrefab = track.AllCarType[0];
        track.CarMR = track.AllCarType[0].GetComponent<MeshRenderer>();
        track.textParent = Child("TextParent", trackObject).transform;
        track.ID_text = Child("ID_text", track.textParent.gameObject).AddComponent<TextMesh>();
        track.lineRenderer = Child("MotionPath", trackObject).AddComponent<LineRenderer>();
        trackObject.SetActive(true);

        RollCube roll = new GameObject("RollCube").AddComponent<RollCube>();
        for (int i = 0; i < 2; i++)
        {
            Transform box = new GameObject("PlayerBox" + i).transform;
            // The two boxes sit at y 0.5 and 1.5, one unit apart, at the origin in x and z.
            box.position = new Vector3(0, 0.5f + i, 0);
            roll.playerGroupBoxs.Add(box);
        }
        roll.playerH = 2;
        roll.pointA = new GameObject("PointA").transform;
        roll.pointB = new GameObject("PointB").transform;

        new GameObject("DrawEvent").AddComponent<DrawEvent>();
        GameObject pulse = new GameObject("EmissionPulse");
        // The pulse gets a named material, so Show lists it, and its emission colour once one is
        // set.
        pulse.AddComponent<MeshRenderer>().material = new Material { name = "Emission" };
        pulse.AddComponent<LerpMatColor>().@object = pulse;
        new GameObject("NetPortToCheck").AddComponent<NetPortToCheck>();
        new GameObject("MC_AutoRotate").AddComponent<MC_AutoRotate>();
        // The matcap script reuses the main camera rather than having one of its own.
        new GameObject("MC_CreateMatCap").AddComponent<MC_CreateMatCap>().screenshotCamera = cameraObject.GetComponent<Camera>();
        new GameObject("TrackingBoxProperty_Ladar").AddComponent<TrackingBoxProperty_Ladar>();
        // The assets are made with object initializers outside the scene, so they are reachable
        // only through Assets.
        Assets = new ScriptableObject[] { new LEVELMAPDATA { name = "LevelMaps" }, new RadarActionerror { name = "RadarActionErrorTableData" } };
    }

    /// <summary>
    /// Gives each Material field of component a material named after the field.
    /// </summary>
    private static void NameMaterials(Component component)
    {
        // GetFields returns only public fields; fields of other types and non-public ones are left
        // as they are, and any existing material is replaced.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(Material))
            {
                field.SetValue(component, new Material { name = field.Name });
            }
        }
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // Parenting makes the child's activeInHierarchy follow its parent's.
        child.transform.parent = parent.transform;
        return child;
    }
}
