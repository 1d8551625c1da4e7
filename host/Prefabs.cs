// The prefabs under Resources/ that the scripts load, built in code: only the parts the scripts use; art and sounds are blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameScene;

static class Prefabs
{
    public static void Register()
    {
        // With the values set in Gold (1 for GoldDebris01, 2 for GoldDebris02), the drop lists of
        // Ore01, Ore02 and Ore03 add up to 1, 3 and 6.
        R("Ores/Ore01", () => Ore("Ore01", GoldDebris.GoldDebris01));
        R("Ores/Ore02", () => Ore("Ore02", GoldDebris.GoldDebris01, GoldDebris.GoldDebris02));
        R("Ores/Ore03", () => Ore("Ore03", GoldDebris.GoldDebris02, GoldDebris.GoldDebris02, GoldDebris.GoldDebris02));
        R("GoldDebris/GoldDebris01", () => Gold("GoldDebris01", 1));
        R("GoldDebris/GoldDebris02", () => Gold("GoldDebris02", 2));
        // GameScene.Build also calls DrillHead and Engine directly, to build the starting rig
        // without loading.
        R("DrillPrefabs/DrillHead", DrillHead);
        R("DrillPrefabs/Engine", Engine);
        R("DrillPrefabs/Fridge", () => Module("Fridge", typeof(FridgeControl), typeof(tk2dSprite)));
        R("DrillPrefabs/Laser", Laser);
        R("DrillPrefabs/Extension", Extension);
        R("TerrainTile/Tile", Tile);
        R("TerrainTile/TileDebris", () => Obj("TileDebris", null, typeof(Debris), typeof(tk2dSprite)));
        R("TerrainTile/LavaRock", LavaRock);
        R("Fx/Explosion", Explosion);
    }

    static void R(string path, Func<GameObject> build)
    {
        EngineHost.RegisterPrefab(path, build);
    }

    static GameObject Ore(string name, params GoldDebris[] drops)
    {
        GameObject go = Obj(name, null, typeof(OreTileLogic));
        // The params array is copied into a new list, so no two ores share one drop list.
        go.GetComponent<OreTileLogic>().PrefabDropNames = new List<GoldDebris>(drops);
        return go;
    }

    static GameObject Gold(string name, int value)
    {
        GameObject go = Obj(name, null, typeof(OreLogic), typeof(Rigidbody2D), typeof(CircleCollider2D));
        OreLogic ore = go.GetComponent<OreLogic>();
        ore.OreValue = value;
        // The field points at the CircleCollider2D on the same object.
        ore.collider = go.GetComponent<CircleCollider2D>();
        return go;
    }

    /// <summary>A rig module: its control script, a collider (gold debris touching it is collected) and what else it needs.</summary>
    static GameObject Module(string name, params Type[] comps)
    {
        GameObject go = Obj(name, null, comps);
        // The box is added after Obj. A comps list that already holds BoxCollider2D would give the
        // object two boxes, since Unity allows more than one.
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    internal static GameObject DrillHead()
    {
        // The drill head cuts through a trigger edge collider (Tile.OnTriggerStay2D); it takes no module box.
        GameObject go = Obj("DrillHead", null, typeof(DrillHeadControl), typeof(tk2dSpriteAnimator), typeof(EdgeCollider2D), typeof(AudioSource));
        // EdgeCollider2D starts solid; making it a trigger lets the head overlap tiles.
        go.GetComponent<EdgeCollider2D>().isTrigger = true;
        go.GetComponent<DrillHeadControl>().animator = go.GetComponent<tk2dSpriteAnimator>();
        return go;
    }

    internal static GameObject Engine()
    {
        GameObject go = Module("Engine", typeof(EngineControl));
        // The flame is a child object under the engine; it does not sit on the engine object
        // itself.
        Obj("Firer", go.transform, typeof(tk2dSprite), typeof(ParticleSystem), typeof(Renderer), typeof(EnginFire));
        return go;
    }

    static GameObject Laser()
    {
        GameObject go = Module("Laser", typeof(LaserControl));
        LaserControl laser = go.GetComponent<LaserControl>();
        laser.laserEmitterSprite = Add<tk2dSprite>("Emitter", go.transform);
        // The line is parented under the emitter, while the ring sits directly under the module.
        laser.laserLine = Add<tk2dSprite>("Line", laser.laserEmitterSprite.transform);
        laser.laserRing = Obj("Ring", go.transform);
        return go;
    }

    static GameObject Extension()
    {
        // The extension is not built through Module, so it gets no BoxCollider2D.
        GameObject go = Obj("Extension", null, typeof(ExtensionControl), typeof(tk2dButton));
        go.GetComponent<ExtensionControl>().hightLight = Obj("Highlight", go.transform);
        return go;
    }

    static GameObject Tile()
    {
        GameObject go = Obj("Tile", null, typeof(Tile), typeof(BoxCollider2D), typeof(tk2dSprite));
        // Tile and LavaRock both go on Constant.Layer_Terrain.
        go.layer = Constant.Layer_Terrain;
        Tile tile = go.GetComponent<Tile>();
        tile.collider = go.GetComponent<BoxCollider2D>();
        tile.m_sprite = go.GetComponent<tk2dSprite>();
        tile.m_damageSprite = Add<tk2dSprite>("Damage", go.transform);
        // A new list is built on each call, kept in the order damage3, damage2, damage1.
        tile.DamageSprites = new List<string> { "damage3", "damage2", "damage1" };
        return go;
    }

    static GameObject LavaRock()
    {
        GameObject go = Obj("LavaRock", null, typeof(LavaRockLogic), typeof(BoxCollider2D), typeof(tk2dSprite));
        go.layer = Constant.Layer_Terrain;
        LavaRockLogic rock = go.GetComponent<LavaRockLogic>();
        rock.collider = go.GetComponent<BoxCollider2D>();
        rock.sprite = go.GetComponent<tk2dSprite>();
        return go;
    }

    static GameObject Explosion()
    {
        GameObject go = Obj("Explosion", null, typeof(Explosion), typeof(Animator), typeof(AudioSource));
        go.GetComponent<Explosion>().explosionAnimator = go.GetComponent<Animator>();
        return go;
    }
}
