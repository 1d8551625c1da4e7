/*
 * Base for driller parts. Awake calls OnAwake, which caches the sprite and the scene's
 * DrillerControl, then loads the property and runs Init in that order. This lets subclasses read
 * property and m_driller in Init.
 */
using UnityEngine;

public abstract class UnitBase : MonoBehaviour {
    protected tk2dSprite sprite;
    protected UnitProperyBase property;
    protected DrillerControl m_driller;
    void Awake()
    {
        OnAwake();
    }

	
	void Start () {
	    
	}
	

	void Update () {
	
	}


    protected virtual void OnAwake()
    {
        sprite = this.GetComponent<tk2dSprite>();
        // Takes the first DrillerControl found in the scene.
        m_driller = FindObjectOfType<DrillerControl>();
        InitProperty();
        Init();
    }

    protected abstract void InitProperty();
    protected abstract void Init();
}
