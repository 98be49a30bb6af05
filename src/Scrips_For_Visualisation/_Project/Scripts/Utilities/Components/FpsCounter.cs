/*
 * Shows frames per second averaged over each update interval, plus the mean of every interval so
 * far, on two TextMeshPro labels.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour {
 
    [SerializeField, Required] private TextMeshProUGUI currentFpsText;
    [SerializeField, Required] private TextMeshProUGUI avgFpsText;
    [SerializeField] private float updateInterval = 0.5F;
 
    private float accum;
    private int frames;
    private float timeleft;
    List<float> oldFps = new List<float>();
 
    void Awake()
    {
        timeleft = updateInterval; 
    }
 
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame rates scaled by timeScale; at 60 fps and timeScale 1, 30 frames over 0.5
        // s average to 60.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
 
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 ) {
            float curFps = accum / frames;
            oldFps.Add(curFps);
            // oldFps grows each interval and is never trimmed, so the average covers the whole
            // session.
            float avgFps = oldFps.Sum() / oldFps.Count;
            avgFpsText.text = string.Format("AVG: {0:F2}",avgFps);
            currentFpsText.text = string.Format("CUR: {0:F2}",curFps);
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
