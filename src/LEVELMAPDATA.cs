/*
 * Asset type created from the CreatMap menu that stores level entries, each pairing a level number
 * with a position and an integer type.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Converters;

[CreateAssetMenu(fileName = "LevelMaps", menuName = "CreatMap", order = 100)]
public class LEVELMAPDATA : ScriptableObject
{
    public List<LevelMap> levelMaps = new List<LevelMap>();
}

[System.Serializable]
public class LevelMap
{
    public int level;
    public LevelMapItemData levelMapData;
}

[System.Serializable]
public class LevelMapItemData
{
    public Vector3 position;

    public int type;
}
