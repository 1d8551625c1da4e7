/*
 * Each physics step, moves the pupil toward the object named Driller, up to 1 unit sideways but
 * only 0.5 vertically.
 */
using UnityEngine;

public class DevourererEye : MonoBehaviour {
    public GameObject Pupil;
    private GameObject m_driller;
    // Use this for initialization
    void Start () {
        m_driller = GameObject.Find("Driller");
    }

    void FixedUpdate () {
        Vector3 norVec = (m_driller.transform.position - transform.position).normalized;
        norVec.Scale(new Vector3(1f, 0.5f, 1f));
        Pupil.transform.localPosition = norVec * 1f;
    }
}
