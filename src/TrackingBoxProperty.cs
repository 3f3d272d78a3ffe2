/*
 * Shows one tracked object as a scaled box, an optional vehicle model, a text label and a
 * predicted path. DrawTrackBox drives each update: it stores the record, hides every visual, and
 * then, only while active, converts the centre and size into scene axes. After that it picks the
 * model, scales the label for the view distance, and decides visibility per data type. It then
 * sets the box material and label text, positions the parts, and applies the heading. Visibility,
 * materials and label content all read flags on the shared ManageData singleton.
 */
using DataSpace;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Action = Newtonsoft.Json.Serialization.Action;

/// <summary>
/// TrackingBox组件控制
/// </summary>
public class TrackingBoxProperty : MonoBehaviour
{
    public GameObject TrackBox;
    MeshRenderer TrackBoxMeshRender;

    [Header("显示汽车模型")]
    public Transform CarPrefab;       //显示汽车模型

    /// <summary>
    /// Scene-space centre from the record: x and y are negated and swapped and z becomes height, so
    /// a record centre (1, 2, 3) becomes (-1, 3, -2).
    /// </summary>
    public Vector3 center = Vector3.zero;         //中心点
    public float L;                        //长
    public float W;                        //宽
    public float H;                        //高

    [Header("dataType")]
    public int dataType;
    [Header("ClassificationType")]
    public int ClassificationType;        //类型
    [Header("ObjectId")]
    public int ObjectId;                  //ObjectId
    /// <summary>
    /// Keeps the vehicle model one unit below the box centre.
    /// </summary>
    private Vector3 tempCarcenter = new Vector3(0, -1, 0);
    /// <summary>
    /// Label offset above the box centre; DrawTrackBox overwrites y with the box height on each
    /// draw.
    /// </summary>
    private Vector3 temptextParentPostion = new Vector3(0, 2, 0);

    /// <summary>
    /// Holds length, width and height in x, y and z, and is applied as the box's local scale.
    /// </summary>
    private Vector3 scale = Vector3.one;  //缩放比
    public float yaw;                        //航向角(y轴)
    public float angle;                      //航向角(2D中的角度)

    [Header("所有汽车模型")]
    public List<Transform> AllCarType = new List<Transform>();

    public Transform textParent;          //字体的父物体     
    public TextMesh ID_text;              //字体
    [Header("Car mesh render")]
    public MeshRenderer CarMR;

    private Camera _camera;
    [Header("Vehicle motion path")]
    public LineRenderer lineRenderer;

    /// <summary>
    /// Buffer that SimulateMotionPath clears and refills on each call.
    /// </summary>
    private List<Vector3> trajectorPoints = new List<Vector3>();

    //Dictext的缩放状态与文本比例值的键值对。
    Dictionary<int, Action> DictextScales = new Dictionary<int, Action>();

    #region
    private bool is_TransparencyCar;

    /// <summary>
    /// The setter refreshes car materials only when the value changes, and it does so before
    /// storing the value. SetTransparencyCar reads the global ManageData flag rather than this
    /// field.
    /// </summary>
    public bool Is_TransparencyCar
    {
        get
        {
            return is_TransparencyCar;
        }
        set
        {
            if (is_TransparencyCar != value)
            {
                SetTransparencyCar();
            }

            is_TransparencyCar = value;
        }
    }

    /// <summary>
    /// A value of 2 selects the obstacle material for data type 0 and changes box visibility for
    /// types 0 and 4.
    /// </summary>
    public int moving_status;
    public TrackingBox trackingBox1;
    #endregion

    void Start()
    {
        // The dictionary must exist before the first DrawTrackBox, or SetID_textScale finds no
        // entries.
        InitDictextScales();
        TrackBoxMeshRender = TrackBox.GetComponent<MeshRenderer>();
    }
    void OnEnable()
    {
        // OnEnable runs before Start and on every re-enable, so the renderer is cached again here.
        TrackBoxMeshRender = TrackBox.GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// 画出车框
    /// </summary>
    public void DrawTrackBox(TrackingBox trackingBox)
    {
        trackingBox1 = trackingBox;
        moving_status = trackingBox.moving_status;
        initHide3DMode();
        // An inactive object only stores the record and stays hidden.
        if (this.gameObject.activeInHierarchy)
        {
            #region 通过back车框数据对生成的Obj赋值;
            dataType = trackingBox.dataType;
            ClassificationType = trackingBox.ClassificationType;
            ObjectId = trackingBox.ObjectId;

            //xyz
            center.x = -1 * trackingBox.CenterX;
            center.y = 1 * trackingBox.CenterZ;
            center.z = -1 * trackingBox.CenterY;

            //LWH
            scale.x = trackingBox.Length;
            L = scale.x;
            scale.y = trackingBox.Width;
            W = scale.y;
            scale.z = trackingBox.Height;
            H = scale.z;

            // Raises the label by the box height, so a 1.5 tall box puts the label at centre plus
            // 1.5.
            temptextParentPostion.y = H;

            SwitchTypeCar(ClassificationType);
            SetID_textScale(Singleton<ManageData>.instance.ViewDistanceStatus);

            IsShowTrackBox(trackingBox);
            // Runs after IsShowTrackBox so the material and label text it sets land on the box and
            // label whose visibility was just decided.
            SwitchColor();

            CarPrefab.localPosition = (center + tempCarcenter);
            TrackBox.transform.localScale = scale;
            TrackBox.transform.localPosition = (center);
            textParent.transform.localPosition = (center + temptextParentPostion);

            Setyaw(trackingBox);
            #endregion
        }
    }










    #region 分类型改色

    private void SwitchColor()
    {
        // Chooses the material and label handler by data type; any unknown type uses the type 1
        // handler.
        switch (dataType)
        {
            case 0:
                OnChangeDataType_0_Color();
                break;
            case 1:
                OnChangeDataType_1_Color();
                break;
            case 2:
                OnChangeDataType_2_Color();
                break;
            case 3:
                OnChangeDataType_3_Color();
                break;
            case 4:
                OnChangeDataType_4_Color();
                break;
            case 5:
                OnChangeDataType_5_Color();
                break;
            case 6:
                OnChangeDataType_6_Color();
                break;
            case 7:
                OnChangeDataType_7_Color();
                break;
            default:
                OnChangeDataType_1_Color();
                break;
        }

    }

    //相机点云
    void OnChangeDataType_0_Color()
    {
        // Moving status 2 takes the obstacle material and skips the type letter, so the label may
        // stay empty.
        if (moving_status == 2)
        {
            TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.obstaclesObj_mat3;
        }
        else
        {
            TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.ClassificationType_1;
            ShowTrackBoxTypeInfo(ClassificationType);
        }
        // With IDs on and type tags off, the ID replaces the empty text that ShowTrackBoxTypeInfo
        // writes in that case.
        if (Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID && !Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag)
        {
            ID_text.text = ObjectId.ToString() ?? "";
        }
    }
    //激光FusionType
    void OnChangeDataType_1_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.ClassificationType_lidertype1;
        if (Singleton<ManageData>.instance.Is_TrackingBoxLidar_Show_ObjID)
        {
            ID_text.text = ObjectId.ToString() ?? "";
        }
    }
    //目标检测
    void OnChangeDataType_2_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_2;
        ShowTrackBoxTypeInfo(ClassificationType);
    }
    //雷达
    void OnChangeDataType_3_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_3;
    }
    //算法数据
    void OnChangeDataType_4_Color()
    {
        // Ghost types not listed here, such as 7 to 10, keep whatever material the renderer
        // already had.
        switch (trackingBox1.ghost_type)
        {
            case 0:
                TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.ClassificationType_dataType2_0;
                break;
            case 1:
            case 2:
                TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.ghost4_12_mat;  //透明
                break;
            case 3:
            case 4:
            case 5:
            case 6:
                TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_4;
                break;
            case 11:
            case 12:
            case 13:
            case 14:
                TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_3;
                break;
        }
        ShowTrackBoxTypeInfo(ClassificationType);
        if (Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID && !Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag)
        {
            ID_text.text = ObjectId.ToString() ?? "";
        }
    }

    void OnChangeDataType_5_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_5;
    }
    void OnChangeDataType_6_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_6;
    }
    void OnChangeDataType_7_Color()
    {
        TrackBoxMeshRender.material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.datatype_7;
    }

    #endregion

    /// <summary>
    /// 显示车框中的分类信息
    /// </summary>
    /// <param name="ClassificationType"></param>
    void ShowTrackBoxTypeInfo(int ClassificationType)
    {
        switch (ClassificationType)
        {
            case 0:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "U" : "";
                break;
            case 1:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "C" : "";
                break;
            case 2:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "T" : "";
                break;
            case 3:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "B" : "";
                break;
            case 4:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "P" : "";
                break;
            case 5:
                ID_text.text = Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag && !Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID ? "U" : "";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The float is parsed back through its string form, so a class of 3 becomes "3" and then 3.
    /// Assigning Is_TransparencyCar first refreshes model materials whenever the global flag
    /// changes.
    /// </summary>
    private void SwitchTypeCar(float ClassificationType)
    {
        int data1;
        int.TryParse(ClassificationType.ToString(), out data1);
        Is_TransparencyCar = Singleton<ManageData>.instance.Is_TransparencyCar;
        switch (data1)
        {
            case 0:
                CarPrefab = AllCarType[0];
                break;
            case 1:
                CarPrefab = AllCarType[1];
                break;
            case 2:
                CarPrefab = AllCarType[2];
                break;
            case 3:
                CarPrefab = AllCarType[3];
                break;
            case 4:
                CarPrefab = AllCarType[4];
                break;
            case 5:
                // Class 5 reuses the first model.
                CarPrefab = AllCarType[0];
                break;
            default:
                // Unknown classes activate the first model but leave CarPrefab as it was.
                AllCarType[0].gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Resets to a blank state: hides the current model, every model, the box, the path points and
    /// the label text. DrawTrackBox depends on this, because IsShowTrackBox tests whether the box
    /// is active.
    /// </summary>
    public void initHide3DMode()
    {
        CarPrefab.gameObject.SetActive(false);
        // 汽车型号
        int tcarcnt = AllCarType.Count;

        TrackBox.gameObject.SetActive(false);
        lineRenderer.positionCount = 0;
        ID_text.text = "";

        for (int i = 0; i < tcarcnt; i++)
        {
            AllCarType[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With the global flag on, every model gets the shared transparent material. With it off, data
    /// types 1 and 0 or 2 each get their own set across the first five models, which then must
    /// exist, and other types keep their current materials.
    /// </summary>
    private void SetTransparencyCar()
    {
        int tcarcnt = AllCarType.Count;

        for (int i = 0; i < tcarcnt; i++)
        {
            if (Singleton<ManageData>.instance.Is_TransparencyCar)
            {
                AllCarType[i].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarCommonTransparency;
            }
            else
            {
                if (dataType == 1)
                {
                    AllCarType[0].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMaterial_3;
                    AllCarType[1].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMaterial_1;
                    AllCarType[2].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMaterial_2;
                    AllCarType[3].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMaterial_3;
                    AllCarType[4].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMaterial_3;
                }
                else if (dataType == 0 || dataType == 2)
                {
                    AllCarType[0].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMatrader_3;
                    AllCarType[1].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMatrader_1;
                    AllCarType[2].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMatrader_2;
                    AllCarType[3].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMatrader_3;
                    AllCarType[4].gameObject.GetComponent<MeshRenderer>().material = SingletonMonoBehaviour<ManagerTrackingBoxMat>.Instance.CarMatrader_3;
                }
            }

        }
    }
    //设置朝向角
    private void Setyaw(TrackingBox trackingBox)
    {
        yaw = trackingBox.Yaw;
        // Yaw is in radians, so it is turned into degrees, and negated because of the
        // mirrored axes. The box is tipped -90 on X, and the car model gets +90 to line up its
        // forward axis.
        TrackBox.transform.localEulerAngles = new Vector3(-90, -yaw * Mathf.Rad2Deg, 0);
        CarPrefab.localEulerAngles = new Vector3(0, -yaw * Mathf.Rad2Deg + 90, 0);
    }
    /// <summary>
    /// Works out four visibility flags from the data type and global settings, then applies them
    /// together. Because initHide3DMode has just deactivated TrackBox, every
    /// !TrackBox.activeInHierarchy test here is true.
    /// </summary>
    private void IsShowTrackBox(TrackingBox trackingBox)
    {
        bool is_showCarPrefab = false;
        bool is_showTrackBox = false;
        bool is_showIDText = false;
        bool is_ShowMotionPath = false;
        switch (trackingBox.dataType)
        {
            //算法
            case 0:
            case 4:
                is_showCarPrefab = Singleton<ManageData>.instance.Is_DisPlay_Car0;
                // As a result, a moving status other than 2 follows the type 0 box flag, and
                // status 2 follows the free-space flag.
                is_showTrackBox = Singleton<ManageData>.instance.Is_DisPlay_TrackingBox_type0 && moving_status != 2
                    || Singleton<ManageData>.instance.Is_DisPlay_FreeSpaceSOD && moving_status == 2 && !TrackBox.activeInHierarchy;  //避免相机点云覆盖
                // The label appears with the box when IDs or type tags are on; the predicted path
                // with the box and the trajectory flag.
                is_showIDText = is_showTrackBox && (Singleton<ManageData>.instance.Is_TrackingBox_Show_ObjID || Singleton<ManageData>.instance.Is_TrackingBox_Show_TypeTag);
                is_ShowMotionPath = is_showTrackBox && Singleton<ManageData>.instance.Is_ShowTrackTrajectory;

                if (is_ShowMotionPath)
                {
                    SimulateMotionPath(trackingBox);        //显示模拟轨迹
                }
                else
                {
                    lineRenderer.positionCount = 0;
                }
                break;
            //激光
            case 1:
                is_showCarPrefab = Singleton<ManageData>.instance.Is_DisPlay_Car;
                is_showTrackBox = Singleton<ManageData>.instance.Is_DisPlay_TrackingBox && !TrackBox.activeInHierarchy;
                // Lidar boxes show their label whenever the box shows.
                is_showIDText = is_showTrackBox;
                break;
            //目标检测
            case 2:
            //雷达
            case 3:
            //算法
            case 5:
                is_showCarPrefab = false;
                // These types always show a bare box without model or label.
                is_showTrackBox = !TrackBox.activeInHierarchy;
                is_showIDText = false;
                break;
            default:
                is_showCarPrefab = false;
                is_showTrackBox = !TrackBox.activeInHierarchy;
                is_showIDText = false;
                break;
        }

        CarPrefab.gameObject.SetActive(is_showCarPrefab);
        TrackBox.SetActive(is_showTrackBox);
        ID_text.gameObject.SetActive(is_showIDText);
        // The path is shown only for data types 0 and 4 with the trajectory flag, and it is hidden
        // otherwise.
        lineRenderer.gameObject.SetActive(is_ShowMotionPath);
    }

    private void SetID_textScale(int viewstatus)
    {
        Action action;
        // An unknown view status leaves the label's scale and rotation as they were.
        if (DictextScales.TryGetValue(viewstatus, out action))
        {
            action();
        }
    }
    /// <summary>
    /// Caches the main camera once and maps view statuses to label poses. Statuses 0 and 1 lay the
    /// label flat at scale 1.5, and status 2 faces it along the camera's forward direction at draw
    /// time. Statuses 50 to 400 lay it flat and grow it from 3 to 10.
    /// </summary>
    private void InitDictextScales()
    {
        _camera = Camera.main;
        DictextScales = new Dictionary<int, Action>()
        {
            {0,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
            },
            {1,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
            },
            {2,()=>
                    {
                        if(_camera!=null)
                        {
                            textParent.rotation=Quaternion.LookRotation(_camera.transform.forward);
                        }
                        ID_text.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
            },
            {50,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(3f, 3f, 3f);
                    }
            },
            {100,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(4f, 4f, 4f);
                    }
            },
            {200,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(6f, 6f, 6f);
                    }
            },
            {300,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(8f, 8f, 8f);
                    }
            },
            {400,()=>
                    {
                        textParent.transform.localEulerAngles=new Vector3(90,270,0);
                        ID_text.transform.localScale = new Vector3(10f, 10f, 10f);
                    }
            }
        };
    }

    /// <summary>
    /// 模拟轨迹
    /// </summary>
    /// <param name="tbox"></param>
    private void SimulateMotionPath(TrackingBox tbox)
    {
        // Builds seven points: the current centre followed by six trajectory points, all at the
        // centre height and with the same axis flip. A point (4, 5) becomes (-4, height, -5). At
        // least six trajectory points are needed.
        trajectorPoints.Clear();
        trajectorPoints.Add(new Vector3(-1 * tbox.CenterX, tbox.CenterZ, -1 * tbox.CenterY));
        for (int i = 0; i < 6; i++)
        {
            trajectorPoints.Add(new Vector3(-1 * tbox.trajectoryPoint[i].X, tbox.CenterZ, -1 * tbox.trajectoryPoint[i].Y));
        }
        lineRenderer.positionCount = trajectorPoints.Count;
        lineRenderer.SetPositions(trajectorPoints.ToArray());
    }

}
