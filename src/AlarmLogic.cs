/*
 * Drives a heat alarm from the driller's heat: above 80 percent the sound is unmuted and the
 * sprite pulses between black and red, otherwise it stays muted and black.
 */
using UnityEngine;

public class AlarmLogic : MonoBehaviour {
    private DrillerControl m_driller;
    private SpriteRenderer m_renderer;
    // Use this for initialization
    void Start () {
        m_driller = MonoSingleton<MainGameLogic>.inst.drillControl;
        m_renderer = GetComponent<SpriteRenderer>();
    }
    // Update is called once per frame
    void Update () {
        float heat = m_driller.HeatPercent;
        if (heat > 0.8f) {
            audio.mute = false;
            // Color.Lerp clamps its factor, so negative sine values hold black for half of each
            // pulse, which repeats about every 0.63 s (2π/10).
            m_renderer.color = Color.Lerp(Color.black, Color.red, Mathf.Sin(Time.time * 10));
        } else {
            audio.mute = true;
            m_renderer.color = Color.black;
        }
    }
}
