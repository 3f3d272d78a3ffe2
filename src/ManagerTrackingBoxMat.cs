/*
 * Holds eighteen public Material fields and declares nothing else. The base class's Instance finds
 * the scene's one ManagerTrackingBoxMat or makes it, and Scene fills each field with a material
 * named after that field.
 */
using UnityEngine;

/// <summary>
/// The materials of tracked-object boxes and car models, by data type.
/// </summary>
public class ManagerTrackingBoxMat : SingletonMonoBehaviour<ManagerTrackingBoxMat>
{
    public Material obstaclesObj_mat3;
    public Material ClassificationType_1;
    public Material ClassificationType_lidertype1;
    public Material ClassificationType_dataType2_0;
    public Material ghost4_12_mat;
    public Material datatype_2;
    public Material datatype_3;
    public Material datatype_4;
    public Material datatype_5;
    public Material datatype_6;
    public Material datatype_7;
    public Material CarCommonTransparency;
    public Material CarMaterial_1;
    public Material CarMaterial_2;
    public Material CarMaterial_3;
    public Material CarMatrader_1;
    public Material CarMatrader_2;
    public Material CarMatrader_3;
}
