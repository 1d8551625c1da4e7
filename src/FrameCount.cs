/*
 * Debug overlay that shows frames per second, sampled once a second, and offers buttons that set
 * the driller's heat to 10000 or call PlayerInfo.NewData.
 */
using UnityEngine;

public class FrameCount : MonoBehaviour {
    float frameCount;
    int lastFrameCount;
    int currenFrameCount;
    float intevalTime = 1;
    GUIStyle style;

    // Use this for initialization
    void Start () {
        style = new GUIStyle();
        style.fontSize = 25;
        style.normal.textColor = Color.white;
        InvokeRepeating("GetFrameCount", 0, intevalTime);
    }

    private void GetFrameCount() {
        currenFrameCount = Time.frameCount;
        // Frames since the previous sample divided by the 1 s interval; the first call, at time 0,
        // counts from frame 0.
        frameCount = (currenFrameCount - lastFrameCount) / intevalTime;
        

        lastFrameCount = currenFrameCount;
    }


    void OnGUI() {
        GUILayout.Label("frame:" + frameCount, style);
        if (GUILayout.Button("Die", GUILayout.Width(200), GUILayout.Height(100))) {
            MonoSingleton<MainGameLogic>.inst.drillControl.CurrentHeat = 10000;
        }
        if (GUILayout.Button("Clear Data", GUILayout.Width(200), GUILayout.Height(100))) {
            MonoSingleton<PlayerInfo>.inst.NewData();
        }
    }
}
