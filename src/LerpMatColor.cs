/*
 * Pulses the material's emission color between two reds every frame, after Start sets a starting
 * color.
 */
using UnityEngine;

public class LerpMatColor : MonoBehaviour
{
    public GameObject @object;
    private float lerpSpeed = 1.0f;
    private float lerpTime;

    private void Start()
    {
        @object.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(255f, 0f, 0f)); // 渐变开始颜色
    }

    private void Update()
    {
        // Goes from 0 to 1 and back every two seconds; at Time.time 1.5, lerpTime is 0.5.
        lerpTime = Mathf.PingPong(Time.time * lerpSpeed, 1.0f);
        var color = Color.Lerp(new Color(1f, 0f, 0.09803922f), new Color(0.5882353f, 0f, 0f), lerpTime); // 渐变过程色值
        @object.GetComponent<Renderer>().material.SetColor("_EmissionColor", color);
    }
}
