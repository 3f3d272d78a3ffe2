/*
 * Rolls a group of boxes like a block tipping over an edge. W, S, A and D start a 90-degree roll
 * around a pivot, and Update advances it at rotationSpeed degrees per second. Each frame it moves
 * every box around the pivot and sets the box rotation from one accumulated angle. The pivots
 * pointA and pointB are rebuilt around the first box while it stands upright, and shifted by fixed
 * steps after each key press. The heights of the first two boxes decide every frame whether the
 * group stands or lies flat, and keys are ignored until a roll finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RollCube : MonoBehaviour
{
    /// <summary>
    /// Needs at least two entries, because UpdateStatus reads the first two.
    /// </summary>
    public List<Transform> playerGroupBoxs = new List<Transform>();
    public float playerH;
    public float rotationSpeed = 90f; // 90度每秒，可调整自转和旋转速度
    public Transform pointA; // 立起状态下的点A
    public Transform pointB; // 立起状态下的点B
    /// <summary>
    /// One angle shared by rolls on both axes; it keeps growing across rolls and is applied as an
    /// absolute Euler angle on the current roll's axis.
    /// </summary>
    private float currentAngle = 0f;
    /// <summary>
    /// Pivot of the current roll, copied from pointA or pointB at the key press, so later moves of
    /// those markers do not shift a roll in progress.
    /// </summary>
    private Vector3 initPointOBJV3 = Vector3.zero;
    private float targetAngle;
    private bool isRotating = false;
    /// <summary>
    /// True rotates about the Z axis (W and S, moving along x); false rotates about the X axis (A
    /// and D, moving along z).
    /// </summary>
    private bool isXZ = false;
    public status status;
    private int h_count;

    void Start()
    {
        UpdateVerticalStatusPoint();
        this.status = status.vertical;
        initPointOBJV3 = this.pointA.position;
    }

    private void UpdateStatus()
    {
        // Horizontal when the first two boxes differ in height by less than 0.5 units; this is
        // checked every frame, including mid-roll.
        if (Mathf.Abs(playerGroupBoxs[0].position.y - playerGroupBoxs[1].position.y) < 0.5f)
        {
            Debug.Log("水平状态");
            this.status = status.horizontal;
        }
        else
        {
            Debug.Log("垂直状态");
            this.status = status.vertical;
        }
    }

    /// <summary>
    /// 更新A B 点位
    /// </summary>
    private void UpdateVerticalStatusPoint()
    {
        Vector3 playerPos = playerGroupBoxs[0].position;
        // Pivots sit on the ground plane at the first box's diagonal corners; a box at (2, 1, 3)
        // gives (2.5, 0, 3.5) and (1.5, 0, 2.5).
        pointA.position = new Vector3(playerPos.x + 0.5f, 0, playerPos.z + 0.5f);
        pointB.position = new Vector3(playerPos.x - 0.5f, 0, playerPos.z - 0.5f);
    }

    /// <summary>
    /// 更新A B 点位
    /// </summary>
    private void UpdatePoint_X_W()
    {
        // Upright, pointA advances by playerH and pointB by one unit along +x; lying flat, both
        // advance one unit.
        if (status == status.vertical)
        {
            pointA.position = new Vector3(playerH, 0, 0) + pointA.position;
            pointB.position = new Vector3(1, 0, 0) + pointB.position;
        }

        if (status == status.horizontal)
        {
            pointA.position = new Vector3(1, 0, 0) + pointA.position;
            pointB.position = new Vector3(1, 0, 0) + pointB.position;
        }
    }

    /// <summary>
    /// 更新A B 点位
    /// </summary>
    private void UpdatePoint_X_S()
    {
        if (status == status.vertical)
        {
            pointA.position = new Vector3(1, 0, 0) * -1 + pointA.position;
            pointB.position = new Vector3(playerH * -1, 0, 0) + pointB.position;
        }

        if (status == status.horizontal)
        {
            pointA.position = new Vector3(1, 0, 0) * -1 + pointA.position;
            pointB.position = new Vector3(1, 0, 0) * -1 + pointB.position;
        }
    }

    private void UpdatePoint_Z_A()
    {
        if (status == status.vertical)
        {
            pointA.position = new Vector3(0f, 0, playerH) + pointA.position;
            pointB.position = new Vector3(0.0f, 0, 1) + pointB.position;
        }

        if (status == status.horizontal)
        {
            pointA.position = new Vector3(0.0f, 0, 1) + pointA.position;
            pointB.position = new Vector3(0.0f, 0, 1) + pointB.position;
        }
    }

    private void UpdatePoint_Z_D()
    {
        if (status == status.vertical)
        {
            pointA.position = new Vector3(0f, 0, 1) * -1 + pointA.position;
            pointB.position = new Vector3(0.0f, 0, playerH * -1) + pointB.position;
        }

        if (status == status.horizontal)
        {
            pointA.position = new Vector3(0f, 0, 1) * -1 + pointA.position;
            pointB.position = new Vector3(0.0f, 0, 1) * -1 + pointB.position;
        }
    }


    void Update()
    {
        // 开始旋转
        if (!isRotating)
        {
            // W rolls toward +x over pointA, the +x edge: a -90-degree turn about Z takes a box at
            // pivot + (0, 1, 0) to pivot + (1, 0, 0).
            if (Input.GetKeyDown(KeyCode.W))
            {
                initPointOBJV3 = pointA.position;
                isXZ = true;
                StartRotation(-90);
                // Shifts the pivot markers by name 0.02 s after the press, when the roll has
                // covered only about rotationSpeed × 0.02 degrees, so the status read there is
                // taken near the start of the roll.
                InvokeRepeating("UpdatePoint_X_W", 0.02f, 0f);
            }

            // S mirrors W toward -x over pointB; A and D turn about X over pointA and pointB to
            // move toward +z and -z.
            if (Input.GetKeyDown(KeyCode.S))
            {
                initPointOBJV3 = pointB.position;
                isXZ = true;
                StartRotation(90);
                InvokeRepeating("UpdatePoint_X_S", 0.02f, 0f);
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                initPointOBJV3 = pointA.position;
                isXZ = false;
                StartRotation(90);
                InvokeRepeating("UpdatePoint_Z_A", 0.02f, 0f);
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                initPointOBJV3 = pointB.position;
                isXZ = false;
                StartRotation(-90);
                InvokeRepeating("UpdatePoint_Z_D", 0.02f, 0f);
            }
        }


        // 如果正在旋转，执行旋转逻辑
        if (isRotating)
        {
            SmoothRotate_XZ();
        }
        else
        {
            // 更新A B 点位
            if (status == status.vertical)
            {
                // While upright and idle, the pivots follow the first box; lying flat, they change
                // only through the UpdatePoint_* shifts.
                UpdateVerticalStatusPoint();
            }
        }

        UpdateStatus();
    }

    void StartRotation(float angle)
    {
        // targetAngle builds on currentAngle, so W followed by S brings the target back to 0.
        targetAngle = currentAngle + angle;
        isRotating = true;
    }

    void SmoothRotate_XZ()
    {
        // 计算当前帧需要旋转的角度
        float rotationStep = rotationSpeed * Time.deltaTime;

        // 计算剩余需要旋转的角度
        float angleToRotate = targetAngle - currentAngle;

        // 如果剩余角度很小，直接设置到目标角度并停止旋转
        if (Mathf.Abs(angleToRotate) < rotationStep)
        {
            // When less than one step remains, the boxes turn by the remainder alone and the angle
            // lands exactly on targetAngle; at 90 degrees per second and 0.02 s frames, a roll
            // takes about fifty steps of 1.8 degrees.
            currentAngle = targetAngle;
            isRotating = false;

            for (int i = 0; i < playerGroupBoxs.Count; i++)
            {
                if (isXZ == true)
                {
                    playerGroupBoxs[i].position =
                        RotateAroundPoint_Z(playerGroupBoxs[i].position, initPointOBJV3, angleToRotate);
                    RotateBoxSelf_Z(playerGroupBoxs[i], targetAngle);
                }
                else
                {
                    playerGroupBoxs[i].position =
                        RotateAroundPoint_X(playerGroupBoxs[i].position, initPointOBJV3, angleToRotate);
                    RotateBoxSelf_X(playerGroupBoxs[i], targetAngle);
                }
            }
        }
        else
        {
            // 向目标角度旋转
            float directionMultiplier =
                Mathf.Sign(angleToRotate); // 获取旋转的方向，正数为顺时针，负数为逆时针
            float rotationWithDirection =
                rotationStep * directionMultiplier; // 根据旋转方向确定旋转值

            // Positions turn incrementally about the fixed pivot, while box rotation is set
            // absolutely from currentAngle.
            currentAngle += rotationWithDirection;

            for (int i = 0; i < playerGroupBoxs.Count; i++)
            {
                if (isXZ == true)
                {
                    playerGroupBoxs[i].position =
                        RotateAroundPoint_Z(playerGroupBoxs[i].position, initPointOBJV3, rotationWithDirection);
                    RotateBoxSelf_Z(playerGroupBoxs[i], currentAngle);
                }
                else
                {
                    playerGroupBoxs[i].position =
                        RotateAroundPoint_X(playerGroupBoxs[i].position, initPointOBJV3, rotationWithDirection);

                    RotateBoxSelf_X(playerGroupBoxs[i], currentAngle);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the whole rotation, dropping any angle on the other two axes.
    /// </summary>
    private void RotateBoxSelf_Z(Transform targetBox,float currentRotationAngle)
    {
        Quaternion rotation = Quaternion.Euler(0, 0, currentRotationAngle);
        targetBox.rotation = rotation;
    }

    private void RotateBoxSelf_X(Transform targetBox, float currentRotationAngle)
    {
        Quaternion rotation = Quaternion.Euler(currentRotationAngle,0,0);
        targetBox.rotation = rotation;
    }

    
    /// <summary>
    /// Target (1, 1, 0), point (1, 0, 0) and -90 degrees give direction (0, 1, 0), which rotates to
    /// (1, 0, 0) for a result of (2, 0, 0).
    /// </summary>
    Vector3 RotateAroundPoint_Z(Vector3 target, Vector3 point, float angleDegrees)
    {
        // 获取绕Z轴旋转的四元数
        Quaternion rotation = Quaternion.Euler(0, 0, angleDegrees);

        // 将目标点平移到旋转点的原点
        Vector3 direction = target - point;

        // 执行旋转
        Vector3 rotatedDirection = rotation * direction;

        // 将旋转后的点平移回原来的位置
        return point + rotatedDirection;
    }

    /// <summary>
    /// Turning (0, 1, 0) by 90 degrees about X gives (0, 0, 1).
    /// </summary>
    Vector3 RotateAroundPoint_X(Vector3 target, Vector3 point, float angleDegrees)
    {
        // 获取绕X轴旋转的四元数
        Quaternion rotation = Quaternion.Euler(angleDegrees, 0, 0);

        // 将目标点平移到旋转点的原点
        Vector3 direction = target - point;

        // 执行旋转
        Vector3 rotatedDirection = rotation * direction;

        // 将旋转后的点平移回原来的位置
        return point + rotatedDirection;
    }
}

/// <summary>
/// Whether the block stands on end or lies flat.
/// </summary>
public enum status
{
    vertical,
    horizontal
}
