/*
 * Clickable mask overlay that slides in or out with its UIPlayTween and reports clicks to
 * PageControl as the first or second mask, according to maskIndex.
 */
using UnityEngine;

public class MaskPanel : MonoSingleton<MaskPanel> {
    private UIPlayTween playTween;
    public MaskIndex maskIndex;
    // Use this for initialization
    void Start() {
        playTween = GetComponent<UIPlayTween>();
    }

    // Update is called once per frame
    void Update() {

    }

    public enum MaskIndex {
        firstMask,
        secondMask
    }

    public void BringIn(bool isBringIn) {
        // true plays the tween forward, false plays it in reverse.
        playTween.Play(isBringIn);
    }

    public override void Release() {

    }

    public void OnClick() {
        if (maskIndex == MaskIndex.firstMask) {
            MonoSingleton<PageControl>.inst.ClickFirstMask();
        } else {
            MonoSingleton<PageControl>.inst.ClickSecondMask();
        }
    }
}
