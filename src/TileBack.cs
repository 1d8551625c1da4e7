/*
 * Background tile that, on Init, clears its block link and picks a random sprite from Variations.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileBack : MonoBehaviour {
    public Transform block;
    public List<Sprite> Variations;
    SpriteRenderer sprite;
    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }
    public void Init()
    {
        block = null;
       
            // Needs Awake to have cached the renderer first, and needs a non-empty Variations
            // list.
            sprite.sprite = Variations[Random.Range(0, Variations.Count)];
        
    }
}
