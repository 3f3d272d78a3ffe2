using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class MC_CreateMatCap : MonoBehaviour
{
    public Camera screenshotCamera;
    public Material previewMaterial;
    [Tooltip("View the saved PNG in the file browser on save")]
    public bool revealOnSave = true;
}
