using UnityEngine;

/// <summary>
/// A piece of a broken tile: shows its kind's sprite and goes back to the pool a moment later.
/// </summary>
public class Debris : MonoBehaviour
{
    float lifeTime = 1f;

    public void Init(TileDebris kind)
    {
        GetComponent<tk2dSprite>().SetSprite(kind.ToString());
        ObjectPoolManager.destroyPooled(gameObject, lifeTime);
    }
}
