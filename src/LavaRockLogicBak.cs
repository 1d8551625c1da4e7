/*
 * Lava rock that explodes once on any collision or on trigger contact with the driller. The blast
 * deals a flat 5 damage to tiles within radius 3, raises the driller's heat and destroys ore
 * pickups in range. It then instantiates ExplosionPrefab and destroys itself.
 */
using UnityEngine;

public class LavaRockLogicBak : MonoBehaviour 
{
	//爆炸特效预制;
	public GameObject ExplosionPrefab;
	public bool Exploded;
	private DrillerControl m_driller;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnTriggerStay2D(Collider2D _colision)
    {
        if (_colision.GetComponent<DrillerControl>() != null)
        {
            Explode();
        }
    }

	public void Explode()
	{
		if (Exploded) return;
			Exploded = true;
		
		// Looked up by name on every explosion, so an active object called Driller must exist.
		m_driller = GameObject.Find ("Driller").GetComponent<DrillerControl> ();
		Collider2D[] _colider2Ds = Physics2D.OverlapCircleAll ((Vector2)this.transform.position, 3f);
		
		foreach (Collider2D _colider in _colider2Ds) {
			if (_colider.GetComponent<Tile>() != null) {
				_colider.GetComponent<Tile> ().Damage (5f);
					}
			if (_colider.GetComponent<DrillerControl>() != null || (_colider.transform.parent != null && _colider.transform.parent.GetComponent<DrillerControl>() != null)) {

                // Heat uses the driller's own distance, not the collider's. At distance 3.5 it
                // adds 10 × 0.5 = 5, and it is added again for every driller collider in range.
                float dist = (m_driller.transform.position - this.transform.position).magnitude;
                float val = 1 - dist / 7f;
                m_driller.CurrentHeat += 10 * val;
			}
			
			//说明被辐射到炸药了
			if (_colider.GetComponent<LavaRockLogic>() != null) {
               
			}
			
			//矿石直接炸掉
			if (_colider.GetComponent<OreLogic>() != null) {
                Destroy(_colider.gameObject);
			}
		}
        Instantiate(ExplosionPrefab, this.transform.position, Quaternion.identity);
        Destroy(gameObject);
	}
	
	void OnCollisionEnter2D (Collision2D _colision){
		Explode ();
	}
}
