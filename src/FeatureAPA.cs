/*
 * Draws parking spaces from the shared APA data using a pool of prefab instances under a parent
 * object. Start launches a coroutine that, every 20 ms, reads the park list from the ManageData
 * singleton and passes each entry to the matching pooled ParkingProperty, which it then activates.
 * A high-water mark of the largest count seen so far decides how many trailing instances to hide
 * when the list shrinks.
 */
using Simulation.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Google.Protobuf.Collections;

public class FeatureAPA : MonoBehaviour
{
    public GameObject apaParentObj;   //父类
    public GameObject apaPrefab;      //一级菜单显示预制体

    private int apalenght = 0;
    /// <summary>
    /// Largest park count seen so far; HideAPAObj deactivates pooled instances from a start index
    /// up to this mark.
    /// </summary>
    private int tempapalenght = 0;

    private List<ParkingProperty> tempAllAPA = new List<ParkingProperty>();

    void Start()
    {
        StartCoroutine(Feature_DrawAPA());
    }

    IEnumerator Feature_DrawAPA()
    {
        RepeatedField<ParkInfo> allAPA = new RepeatedField<ParkInfo>();

        if (apaParentObj.transform.childCount == 0)
        {
            for (int i = 0; i < 50; i++)
            {
                GameObject tempchildObj = Instantiate(apaPrefab, apaParentObj.transform);
                tempAllAPA.Add(tempchildObj.GetComponent<ParkingProperty>());
                tempchildObj.SetActive(false);
            }
        }
        while (true)
        {
            yield return new WaitForSeconds(0.020f);
            if (Singleton<ManageData>.instance._APAData != null)
            {
                // When the data is null, allAPA keeps the list from the previous tick, so the last
                // drawn spaces stay up.
                allAPA = Singleton<ManageData>.instance._APAData.ApaParks;
            }

            apalenght = allAPA.Count;
            // When the count grows, nothing needs hiding. Otherwise slots from the current count
            // up to the mark are hidden: a count of 8 followed by 5 hides slots 5 to 7.
            if (tempapalenght < apalenght)
            {
                tempapalenght = apalenght;
            }
            else
            {
                HideAPAObj(apalenght);
            }

            if (apalenght > 0)
            {
                for (int i = 0; i < apalenght; i++)
                {
                    tempAllAPA[i].UpdateParkingCar(allAPA[i]);
                    tempAllAPA[i].gameObject.SetActive(true);
                }
            }
            else
            {
                HideAPAObj(0);
            }
        }
    }

    /// <summary>
    /// 隐藏APA
    /// </summary>
    /// <param name="startindex"></param>
    private void HideAPAObj(int startindex)
    {
        for (int i = startindex; i < tempapalenght; i++)
        {
            tempAllAPA[i].gameObject.SetActive(false);
        }
    }
}
