/*
 * Drives the camera from mouse input and shared ManageData state in one of two modes chosen by
 * ManageData.instance.View3D_2D. With 3 it orbits target, turning drag velocity into yaw and pitch
 * and scroll into distance. With 2 it leaves the pose alone and uses distance as the orthographic
 * size. Both modes send a point size and a mesh value derived from distance to ManageData and
 * SingletonManager each frame. The Switch_View_* methods jump to fixed poses, set the mode and
 * lock flag, and resync the yaw and pitch fields so the next orbit frame continues from that pose.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraOrbit : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Orbit radius in mode 3 and orthographic size in mode 2; Update clamps it to
    /// distanceMin..distanceMax on every frame the pointer is off the UI. Preset values outside
    /// that range, such as 30.5 or 291 with the default limits, are pulled in on that frame.
    /// </summary>
    public float distance = 5.0f;
    /// <summary>
    /// Overwritten from ManageData.instance.Mouse_X and Mouse_Y on each drag, so the inspector
    /// values of xSpeed and ySpeed only last until the first drag.
    /// </summary>
    public float xSpeed = 5.0f;
    public float ySpeed = 5.0f;
    /// <summary>
    /// Pitch limits in degrees, applied to rotationXAxis by ClampAngle in mode 3.
    /// </summary>
    public float yMinLimit = 10f;
    public float yMaxLimit = 80f;
    public float distanceMin = .5f;
    public float distanceMax = 15f;
    public float smoothTime = 2f;

    /// <summary>
    /// Accumulated yaw and pitch in degrees, rebuilt from transform.eulerAngles in Start and in
    /// every Switch_View_* method.
    /// </summary>
    private float rotationYAxis = 0.0f;
    private float rotationXAxis = 0.0f;
    /// <summary>
    /// Per-frame yaw and pitch increments; drags add to them, and mode 3 adds them to the angles
    /// and then decays them toward zero, so the orbit coasts after release.
    /// </summary>
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;

    public Transform fitpoingt;
    /// <summary>
    /// Last orbit pose, computed by Update or written by a Switch_View_* method.
    /// </summary>
    Quaternion rotation;
    Vector3 position;
    Vector3 angles;

    [Header("俯视角参考图")]
    public Transform P_Tag_point;

    [Header("相机平移中心tag")]
    public RawImage Point_objTag;

    Camera _camera;

    // Use this for initialization
    void Start()
    {
        _camera = this.GetComponent<Camera>();
        // Reads the starting pose from the transform so the first orbit frame begins where the
        // camera was placed.
        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;


        // Starts in mode 2 with dragging locked, so the camera does not orbit until a method sets
        // mode 3 and unlocks it; Start itself does not make the camera orthographic.
        ManageData.instance.View3D_2D = 2;
        ManageData.instance.LockView = true;
    }

    void Update()
    {
        // Runs every frame, before the target check and any input handling.
        SingletonManager.Instance.InvokeMethod("UpdateSelectCloud");

        // Without a target neither mode runs, so scroll and drag do nothing.
        if (target)
        {
            // Drag only builds velocity when the view is unlocked and the pointer is not over a UI
            // element; the Switch_View_Top* methods lock it.
            if (Input.GetMouseButton(0) && ManageData.instance.LockView == false && !EventSystem.current.IsPointerOverGameObject())
            {
                xSpeed = ManageData.instance.Mouse_X;
                // Horizontal drag is scaled by distance but vertical drag is not; for example
                // Mouse X 1, speed 5 and distance 10 add 1 degree to velocityX this frame.
                velocityX += xSpeed * Input.GetAxis("Mouse X") * distance * 0.02f;
                ySpeed = ManageData.instance.Mouse_Y;
                velocityY += ySpeed * Input.GetAxis("Mouse Y") * 0.02f;
                Point_objTag.gameObject.SetActive(true);
                SingletonManager.Instance.InvokeMethod("SetPoint_objTag");
            }
            // Hides the tag on any release, even one made over the UI or while the view is locked.
            if (Input.GetMouseButtonUp(0))
            {
                Point_objTag.gameObject.SetActive(false);
            }

            if (ManageData.instance.View3D_2D == 3)
            {
                rotationYAxis += velocityX;
                // Upward mouse motion gives positive velocityY, which lowers rotationXAxis.
                rotationXAxis -= velocityY;
                // With the default limits this keeps the camera above the target at 10 to 80
                // degrees of pitch.
                rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);
                rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);

                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    // Scrolling up gives a positive axis value and so shortens the distance; the
                    // clamp runs even when there is no scroll input.
                    distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * ManageData.instance.MouseScrollWhellSpeed, distanceMin, distanceMax);
                }
                // Distance 30.5 gives the smallest size, 0.06.
                ManageData.instance.PointCloudSize = MapValue(distance, 30.5f, 400f, 0.06f, 1.0f);


                // The camera sits distance units behind the target along its own forward axis;
                // with no rotation, the target at the origin and distance 5, it lands at (0, 0,
                // -5).
                Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
                position = rotation * negDistance + target.position;

                transform.rotation = rotation;
                transform.position = position;

                // Mathf.Lerp clamps t to 0..1, so each frame keeps (1 - deltaTime × SomeTime) of
                // the velocity, and once that product reaches 1 the coast stops at once.
                velocityX = Mathf.Lerp(velocityX, 0f, Time.deltaTime * ManageData.instance.SomeTime);
                velocityY = Mathf.Lerp(velocityY, 0f, Time.deltaTime * ManageData.instance.SomeTime);

                // Maps distance 3..400 onto 0.15..0.75, the same range the Switch_View_* presets
                // pass directly; distance 201.5 gives 0.45.
                SingletonManager.Instance.InvokeMethod("Switch_testMesh", MapValue(distance, 3f, 400f, 0.15f, 0.75f));
            }
            // Mode 2 ignores velocity and never touches the transform pose, so a pose set by a
            // Switch_View_Top* method stays and only the zoom changes.
            if (ManageData.instance.View3D_2D == 2)
            {
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * ManageData.instance.MouseScrollWhellSpeed, distanceMin, distanceMax);
                }

                // The clamped distance becomes the half-height of the orthographic view, so
                // distanceMin..distanceMax also bounds the orthographic zoom.
                _camera.orthographicSize = distance;
                // Distance 25 gives 22/397·0.94+0.06 ≈ 0.112 point size.
                ManageData.instance.PointCloudSize = MapValue(distance, 3f, 400f, 0.06f, 1.0f);
                SingletonManager.Instance.InvokeMethod("Switch_testMesh", MapValue(distance, 3f, 400f, 0.15f, 0.75f));
            }

        }
    }
    /// <summary>
    /// Maps value linearly from inputMin..inputMax to outputMin..outputMax. Abs turns negative
    /// results positive.
    /// </summary>
    private float MapValue(float value, float inputMin, float inputMax, float outputMin, float outputMax)
    {
        // Inputs outside inputMin..inputMax extrapolate rather than clamp; value 201.5 in 3..400
        // is halfway and gives 0.45 for an output of 0.15..0.75.
        return System.Math.Abs(((value - inputMin) / (inputMax - inputMin)) * (outputMax - outputMin) + outputMin);
    }
    /// <summary>
    /// Wraps in steps of 360 into -360..360 and then clamps; 370 becomes 10, and -370 becomes -10,
    /// which min 10 then raises to 10.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {

        while (angle < -360)
            angle += 360;
        while (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Each Switch_View_* method writes a fixed target, rotation, position and distance, then reads
    /// eulerAngles back into the yaw and pitch fields. This is needed because eulerAngles can
    /// express the same rotation with angles other than those passed to Quaternion.Euler.
    /// </summary>
    public void Switch_View_Top()
    {
        target.position = new Vector3(-3, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(0, 50, 0);
        transform.position = position;
        distance = 25.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .15f);
        ManageData.instance.ViewDistanceStatus = 1;
        // Mode 2 with LockView set means Update only zooms this view; drags neither build velocity
        // nor rotate.
        ManageData.instance.View3D_2D = 2;//正交
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        // From the next frame the mode-2 branch overwrites orthographicSize with the clamped
        // distance.
        _camera.orthographicSize = 25;

    }
    /// <summary>
    /// Sets mode 3 and unlocks dragging, so from the next frame the position is recomputed from
    /// target, the resynced angles and the clamped distance; the position written here lasts only
    /// until then.
    /// </summary>
    public void Switch_View_Right()
    {
        target.position = new Vector3(-4, 1.25f, 0);
        rotation = Quaternion.Euler(170, -270, -180);
        transform.rotation = rotation;
        position = new Vector3(-2.11f, 1.5f, 0);
        transform.position = position;
        distance = 2.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .15f);
        ManageData.instance.ViewDistanceStatus = 2;
        ManageData.instance.View3D_2D = 3;
        ManageData.instance.LockView = false;

        ManageData.instance.SelectStatus = 0;
        _camera.orthographic = false;
        _camera.usePhysicalProperties = true;
        _camera.fieldOfView = 45;
    }
    /// <summary>
    /// Same steps as Switch_View_Right, with a farther pose and distance 50.
    /// </summary>
    public void Switch_View_Right_1()
    {
        target.position = new Vector3(-4.564f, 4.45f, 0);
        rotation = Quaternion.Euler(151, -270, -180);
        transform.rotation = rotation;
        position = new Vector3(16.5f, 14, 0);
        transform.position = position;
        distance = 50.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .15f);
        ManageData.instance.ViewDistanceStatus = 2;
        ManageData.instance.View3D_2D = 3;
        ManageData.instance.LockView = false;

        ManageData.instance.SelectStatus = 0;
        _camera.orthographic = false;
        _camera.usePhysicalProperties = true;
        _camera.fieldOfView = 45;
    }
    /// <summary>
    /// Like the other mode-3 presets, but leaves fieldOfView unchanged; its distance of 30.5 is the
    /// input minimum of the mode-3 point-size mapping.
    /// </summary>
    public void Switch_View_Persp()
    {
        target.position = new Vector3(-7f, 3.9f, 3.9f);
        rotation = Quaternion.Euler(20, -128, 0);
        transform.rotation = rotation;
        position = new Vector3(-.86f, 46.9f, -5.36f);
        transform.position = position;
        distance = 30.5f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .15f);
        ManageData.instance.ViewDistanceStatus = 2;
        ManageData.instance.View3D_2D = 3;
        ManageData.instance.LockView = false;
        ManageData.instance.SelectStatus = 0;
        _camera.orthographic = false;
        _camera.usePhysicalProperties = true;
    }
    /// <summary>
    /// Top_50 through Top_400 repeat Switch_View_Top with larger x offsets, larger orthographic
    /// sizes and mesh values from 0.15 to 0.75; ViewDistanceStatus receives the number in the
    /// method name.
    /// </summary>
    public void Switch_View_Top_50()
    {
        target.position = new Vector3(-20, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(-20, 50, 0);
        transform.position = position;
        distance = 40.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .15f);
        ManageData.instance.ViewDistanceStatus = 50;
        ManageData.instance.View3D_2D = 2;//正交
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        _camera.orthographicSize = 40;
    }

    public void Switch_View_Top_100()
    {
        target.position = new Vector3(-41, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(-41, 50, 0);
        transform.position = position;
        distance = 78.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .3f);
        ManageData.instance.ViewDistanceStatus = 100;
        ManageData.instance.View3D_2D = 2;//正交
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        _camera.orthographicSize = 78;
    }

    public void Switch_View_Top_200()
    {
        target.position = new Vector3(-82, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(-82, 50, 0);
        transform.position = position;
        distance = 150.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .45f);
        ManageData.instance.ViewDistanceStatus = 200;
        ManageData.instance.View3D_2D = 2;//正交
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        _camera.orthographicSize = 150;
    }

    public void Switch_View_Top_300()
    {
        target.position = new Vector3(-125, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(-125, 50, 0);
        transform.position = position;
        distance = 223.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .6f);
        ManageData.instance.ViewDistanceStatus = 300;
        ManageData.instance.View3D_2D = 2;//正交
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        _camera.orthographicSize = 223;
    }

    public void Switch_View_Top_400()
    {
        target.position = new Vector3(-168, 50, 0);
        rotation = Quaternion.Euler(90, -180, -90);
        transform.rotation = rotation;
        position = new Vector3(-168, 50, 0);
        transform.position = position;
        distance = 291.0f;

        angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;
        SingletonManager.Instance.InvokeMethod("Switch_testMesh", .75f);
        ManageData.instance.ViewDistanceStatus = 400;
        ManageData.instance.View3D_2D = 2;
        ManageData.instance.LockView = true;

        _camera.orthographic = true;
        _camera.orthographicSize = 291;
    }
}
