/*
 * The camera's long zoom: it moves to "Position", zooms to "InSize" over "InTime" seconds, then
 * back to the size it had over "OutTime".
 */
using System.Collections;
using UnityEngine;

public class MainCamera_Cntr : MonoBehaviour
{
    public void LongZoom(Hashtable ht)
    {
        StartCoroutine("IE_LongZoom", ht);
    }

    IEnumerator IE_LongZoom(Hashtable ht)
    {
        Camera Cam = GetComponent<Camera>();
        float OutSize = Cam.orthographicSize;
        float InSize = (float)ht["InSize"];
        float InTime = (float)ht["InTime"];
        float OutTime = (float)ht["OutTime"];
        transform.position = (Vector3)ht["Position"];

        for (float t = 0; t < InTime + OutTime; t += Time.deltaTime)
        {
            Cam.orthographicSize = t < InTime ? Mathf.Lerp(OutSize, InSize, t / InTime) : Mathf.Lerp(InSize, OutSize, (t - InTime) / OutTime);
            yield return null;
        }
        Cam.orthographicSize = OutSize;
    }
}
