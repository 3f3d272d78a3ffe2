/*
 * Asset created from the RadarErrorData menu that holds key strings paired with error texts;
 * duplicate keys are not prevented.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RadarActionErrorTableData", menuName = "RadarErrorData", order = 50)]
public class RadarActionerror : ScriptableObject
{
    [Header("RadarError配对表")] 
    public List<dataitem> Radardataitems = new List<dataitem>();
}

[Serializable]
public class dataitem
{
    public string keyvalue;
    public string errorText;
}
