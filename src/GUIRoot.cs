/*
 * Each LateUpdate, moves the UI root to the screen's top-left corner in world space, scales it
 * with the orthographic camera size and fades an overlay by MainGameLogic.TransitionParam.
 */
using UnityEngine;

public class GUIRoot : MonoBehaviour {
    MainGameLogic m_mainGameLogic;
    SpriteRenderer m_fader;
    CameraFollow m_cameraFollow;
    // Use this for initialization
    void Start () {
        m_mainGameLogic = GameObject.Find("MainGameLogic").GetComponent<MainGameLogic>();
        m_fader = transform.FindChild("Fader").GetComponent<SpriteRenderer>();
        m_cameraFollow = Camera.main.GetComponent<CameraFollow>();
    }

    void LateUpdate()
    {
        //计算UI画布应该在游戏世界里的位置
        var pos = new Vector2(0, Screen.height);
        // Screen point (0, Screen.height) is the top-left corner because Unity's screen y grows
        // upward; below, a camera size of 8 gives scale 1 and a size of 16 gives 2, so the UI
        // keeps the same on-screen size.
        var worldPos = Camera.main.ScreenToWorldPoint(pos);
        worldPos.z = -1;
        transform.position = worldPos;
        //计算UI画布应该有多大
        transform.localScale = Vector3.one * (Camera.main.orthographicSize / 8);
        //转场相关
        m_fader.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.7f), m_mainGameLogic.TransitionParam);
    }
}
