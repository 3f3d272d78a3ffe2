using Simulation.Data;

/// <summary>
/// The viewer's shared settings and data, read and written by the scripts and the settings toggles.
/// </summary>
public class ManageData : Singleton<ManageData>
{
    /// <summary>
    /// 3 for perspective orbit, 2 for orthographic top view.
    /// </summary>
    public int View3D_2D;
    public bool LockView;
    public float Mouse_X = 5f;
    public float Mouse_Y = 5f;
    /// <summary>
    /// Distance moved by one unit of "Mouse ScrollWheel".
    /// </summary>
    public float MouseScrollWhellSpeed = 10f;
    /// <summary>
    /// How fast a drag's inertia dies out.
    /// </summary>
    public float SomeTime = 5f;
    public float PointCloudSize;
    public int ViewDistanceStatus;
    public int SelectStatus;
    public APAData _APAData;

    public bool Is_TrackingBox_Show_ObjID;
    public bool Is_TrackingBox_Show_TypeTag;
    public bool Is_TrackingBoxLidar_Show_ObjID;
    public bool Is_TransparencyCar;
    public bool Is_DisPlay_Car0 = true;
    public bool Is_DisPlay_Car = true;
    public bool Is_DisPlay_TrackingBox_type0 = true;
    public bool Is_DisPlay_TrackingBox = true;
    public bool Is_DisPlay_FreeSpaceSOD = true;
    public bool Is_ShowTrackTrajectory;
}
