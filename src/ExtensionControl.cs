/*
 * Clickable slot where a new part can go. Clicking it highlights this slot, clears the highlight
 * on every other slot through a "ClickExtension" broadcast, and broadcasts "LevelUp". Every slot
 * returns itself to the pool on "AddUnit" or "PlayerDestroy".
 */
using UnityEngine;

public class ExtensionControl : MonoBehaviour {

    tk2dButton button;
    public GameObject hightLight;
	// Use this for initialization
    void Awake()
    {
        button = this.GetComponent<tk2dButton>();
        // The button checks clicks through the main camera.
        button.viewCamera = Camera.main.camera;
        hightLight.SetActive(false);
        Messenger<GameObject>.AddListener("ClickExtension", OtherClickExtension);
        Messenger.AddListener("AddUnit", AddUnit);
        Messenger.AddListener("PlayerDestroy", AddUnit);
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("ClickExtension", OtherClickExtension);
        Messenger.RemoveListener("AddUnit", AddUnit);
        Messenger.RemoveListener("PlayerDestroy", AddUnit);
    }

    private void OtherClickExtension(GameObject obj)
    {
        // Every slot hears the broadcast; only the one that was not clicked drops its highlight.
        if (this.gameObject != obj)
        {
            hightLight.SetActive(false);
        }
    }

    public void OnClickExtensio()
    {
        if(MonoSingleton<TutorialManager>.inst.IsInTurorial)
        {
            // During the tutorial's build step, only the slot at local (0, 2) accepts a click.
            if (MonoSingleton<TutorialManager>.inst.CurrentStep == TutorialSteps.step_buildUnit)
            {
                if (this.transform.localPosition != new Vector3(0, 2, 0))
                {
                    return;
                }
                MonoSingleton<TutorialManager>.inst.NextStep();
            }
        }     
        hightLight.SetActive(true);
        Messenger<GameObject>.Broadcast("ClickExtension", this.gameObject);
        Messenger.Broadcast("LevelUp");
    }


    void OnEnable()
    {
        // Pooled slots are reused, so the highlight is cleared each time one is enabled again.
        hightLight.SetActive(false);
    }

    private void AddUnit()
    {
        // Clearing all slots at once means a fresh set has to come from the driller's next
        // refresh.
        ObjectPoolManager.destroyPooled(this.gameObject);
    }

   
}
