/*
 * Moves a pursuer down the screen at a slowly rising speed, keeps it at the camera's x and never
 * more than 3 units below the camera, and tints both sprites red after a hit. Messages freeze it
 * when the player is destroyed, lift it on revive and toggle its fire effects. Listeners added in
 * Awake are removed in OnDestroy.
 */
using UnityEngine;

public class DevourererLogic : MonoBehaviour {

    public float Speed = 1f;
    private float MaxSpeed = 2.5f;
    private float SpeedUpRate = 0.03f;
    public SpriteRenderer Fore;
    public SpriteRenderer Back;
    public float BurnAmount;
    private bool isPlayerDestroy = false;
    public GameObject fires;
	// Use this for initialization
	void Awake () {
        Messenger.AddListener("PlayerDestroy", PlayerDestroy);
        Messenger.AddListener("Revive", Revive);
        Messenger<bool>.AddListener("ShowTopPanel", ShowTopPanel);
	}
	void Start () {
        // Start overrides the 2.5 initializer, so the real cap is 3.6; from Speed 1 at 0.03 per
        // second it takes about 87 s to reach it.
        MaxSpeed = 3.6f;
        isPlayerDestroy = false;
	}
	// Update is called once per frame
	void Update () {
        // The return comes before the burn fade, so the red tint also holds while paused or in the
        // tutorial.
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame || isPlayerDestroy || MonoSingleton<TutorialManager>.inst.IsInTurorial) {
            return;
        }
        Speed += SpeedUpRate * Time.deltaTime;
        Speed = Mathf.Clamp(Speed, 0, MaxSpeed);
        transform.position += Vector3.down * Speed * Time.deltaTime;
        
        // If the pursuer has fallen more than 3 units below the camera it is pulled back to camera
        // y − 3; z becomes 0 because only x and y are given.
        float nextY = Mathf.Max(Camera.main.transform.position.y - 3f, transform.position.y);
        transform.position = new Vector3(
            Camera.main.camera.transform.position.x,
            nextY
        );

        if (BurnAmount > 0f) {
            // Decays at 2 per second, so the full red from Hit fades out in 0.5 s.
            BurnAmount = Mathf.Clamp01(BurnAmount - Time.deltaTime * 2f);
        }
        Back.color = Fore.color = Color.Lerp(Color.white, Color.red, BurnAmount);
	}
    public void Hit () {
        BurnAmount = 1f;
        transform.position += Vector3.up * 0.02f;
    }

    private void Revive () {
        isPlayerDestroy = false;
        // Revive lifts it 50 units and lets Update move it again.
        transform.Translate(0, 50, 0);
    }

    void OnDestroy () {
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
        Messenger.RemoveListener("Revive", Revive);
        Messenger<bool>.RemoveListener("ShowTopPanel", ShowTopPanel);
    }

    private void PlayerDestroy () {
        isPlayerDestroy = true;
    }

    private void ShowTopPanel(bool isShow) {
        fires.SetActive(isShow);
    }
}
