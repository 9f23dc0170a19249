// The host's part: builds each level's objects and the prefabs from the game's scripts, as the scene and
// prefab files would hold them (names, tags, positions, components, inspector values, placeholder textures
// and materials), then runs the stand-in player from level 0 on the commands typed on standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Player.Run(Build, Console.In);
    }

    /// <summary>
    /// Level numbers other than 0 to 3 build nothing. Level 2 runs Prefabs before GalaxyEditor
    /// because the editor instantiates the Star that Resources.Load fetches, and Prefabs is where
    /// that Star is handed to Resources.AddPrefab.
    /// </summary>
    static void Build(int level)
    {
        switch (level)
        {
            case 0: Splash(); break;
            case 1: MainMenu(); break;
            case 2: Prefabs(); GalaxyEditor(); break;
            case 3: Synthesiser(); break;
        }
    }

    static Texture2D Tex(string name) { return new Texture2D { name = name }; }
    /// <summary>
    /// The material's main texture is a fresh placeholder texture with the same name, so each call
    /// yields a separate texture even when a name repeats.
    /// </summary>
    static Material Mat(string name) { return new Material { name = name, mainTexture = Tex(name) }; }

    /// <summary>
    /// The coordinates are world coordinates: the position is set before the parent, and the
    /// Transform.parent setter keeps the world position, so a child made at its parent's spot ends
    /// up with a local offset of zero. The GameObject constructor also adds the object to
    /// Player.scene, the list that Find, tag lookups and Physics.Raycast search.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// The radius is in the object's own units, and Physics.Raycast multiplies it by the largest
    /// absolute axis of the lossy scale. The collider is attached first, so a script whose Awake
    /// runs inside AddComponent (when Player.building is off) can already find it.
    /// </summary>
    static T Sphere<T>(GameObject g, float radius) where T : Component
    {
        g.AddComponent<SphereCollider>().radius = radius;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// playOnAwake is cleared so the clip sounds only when a script calls Play, and loop is set
    /// only for the synthesiser tones. The cast throws if Resources.Load returns an object of
    /// another type.
    /// </summary>
    static AudioSource Sound(GameObject g, string clip, bool loop = false)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        a.clip = (AudioClip)Resources.Load(clip);
        a.playOnAwake = false;
        a.loop = loop;
        return a;
    }

    /// <summary>
    /// Camera.main takes the first scene object tagged MainCamera, and each level creates exactly
    /// one.
    /// </summary>
    static GameObject MainCamera(float x, float y, float z)
    {
        GameObject g = Make("Main Camera", x, y, z);
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        return g;
    }

    // What the inspector sets for every texture, style and skin a script shows: placeholders named after the field.
    static T Dress<T>(T script) where T : Component
    {
        // Texture2D and GUISkin fields are filled only while still null, so a value set before
        // Dress is called is kept. Fields are read through typeof(T), the static type passed in.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            if (f.FieldType == typeof(Texture2D)) f.SetValue(script, Tex(f.Name));
            if (f.FieldType == typeof(GUISkin)) f.SetValue(script, new GUISkin { name = f.Name });
        }
        // GUIStyle fields are replaced whatever they hold; each style's normal background becomes
        // a texture named after the field, which the GUI stub hands to Player.Draw as the
        // control's image.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(GUIStyle)))
            f.SetValue(script, new GUIStyle { name = f.Name, normal = { background = Tex(f.Name) } });
        return script;
    }

    /// <summary>
    /// Logo and Background are children at the origin; only Background carries a GUITexture, and
    /// the camera sits 10 units back on z.
    /// </summary>
    static void Splash()
    {
        GameObject splash = Make("Splash", 0, 0, 0);
        splash.AddComponent<Splash_Screen_Script>();
        Make("Logo", 0, 0, 0, splash.transform);
        Make("Background", 0, 0, 0, splash.transform).AddComponent<GUITexture>();
        MainCamera(0, 0, -10);
    }

    static void MainMenu()
    {
        GameObject menu = Make("Menu", 0, 0, 0);
        Dress(menu.AddComponent<Menu_Script>());
        // Dress must fill SFX_ON and TUTORIAL_ON here, before the two title materials below read
        // them; otherwise those materials would start with whatever the fields held, null if the
        // script leaves them unset.
        Menu_Gui_Script gui = Dress(menu.AddComponent<Menu_Gui_Script>());
        menu.AddComponent<OnTouch>();
        menu.AddComponent<BackgroundRandomiser>().skyboxes = new[] { Mat("Skybox Nebula"), Mat("Skybox Stars"), Mat("Skybox Dust") };

        GameObject camera = MainCamera(0, 0, -1.5f);
        Sound(camera, "Music/SFX/Flight");
        Sound(camera, "Music/SFX/DS_Sounds_ButtonPress");
        Sound(camera, "Music/SFX/Chime");

        // Each button is a sphere that Physics.Raycast can hit; the nearest sphere surface along
        // the ray wins, so overlapping buttons resolve by distance from the camera.
        Sphere<Main_Menu_Button_Script>(Make("Start", 0, -0.9f, 4), 0.6f);
        Sphere<Main_Menu_Button_Script>(Make("RingTrigger", 0, 1.2f, 4), 0.6f);
        GameObject sfx = Make("SFX Volume", 19, 1.2f, 4);
        Sphere<Main_Menu_Button_Script>(sfx, 0.5f);
        sfx.AddComponent<Renderer>().material = new Material { name = "SFX Title", mainTexture = gui.SFX_ON };
        gui.SfxTitle = sfx.transform;
        GameObject tutorial = Make("Tutorial", 19, -0.3f, 4);
        Sphere<Main_Menu_Button_Script>(tutorial, 0.5f);
        tutorial.AddComponent<Renderer>().material = new Material { name = "Tutorial Title", mainTexture = gui.TUTORIAL_ON };
        gui.TutorialTitle = tutorial.transform;
        Sphere<Main_Menu_Button_Script>(Make("Advanced Options", 23.5f, -1.5f, 4), 0.5f);

        Sphere<Nebula_Galaxy_Script>(Make("Nebula", -1.5f, 1.2f, -3), 0.8f);
        Sphere<Nebula_Galaxy_Script>(Make("Galaxy", 1.5f, 1.2f, -3), 0.8f);

        // The tag lets FindGameObjectWithTag reach this hole; unlike the level 2 hole, its
        // BlackHoleMovement keeps its default start, end and speed.
        GameObject hole = Make("Black Hole", 0, 0, 15);
        hole.tag = "BlackHole";
        hole.AddComponent<BlackHoleMovement>();
    }

    /// <summary>
    /// Each template is built like a scene object and handed to Resources.AddPrefab, from which
    /// Resources.Load and Instantiate later produce copies.
    /// </summary>
    static void Prefabs()
    {
        GameObject star = Make("Star", 0, 0, 0);
        star.tag = "Star";
        Sphere<SunScript>(star, 0.5f);
        star.AddComponent<LensFlare>();
        Make("Star_Object", 0, 0, 0, star.transform).AddComponent<Renderer>().material = Mat("Star");
        Make("Star Light", 0, 0, -2, star.transform).AddComponent<Light>().intensity = 0;
        Resources.AddPrefab(star);

        // Seven planet templates that differ only in name and body material; each gets a radius
        // 0.6 sphere, a PlanetScript and a trail whose material is named Trail.
        foreach (string name in new[] { "Planet_Red", "Planet_Blue", "Planet_Green", "Planet_Gold", "Planet_Ice", "Planet_Purple", "Planet_Orange" })
        {
            GameObject planet = Make(name, 0, 0, 0);
            Sphere<PlanetScript>(planet, 0.6f);
            planet.AddComponent<Renderer>().material = Mat(name);
            planet.AddComponent<TrailRenderer>().material = Mat("Trail");
            Resources.AddPrefab(planet);
        }
    }

    static void GalaxyEditor()
    {
        // Its radius-150 sphere around (11.5, 0, 200) does not contain the camera at the origin,
        // about 200 units away, so rays from there can hit it; any nearer sphere still wins.
        GameObject state = Make("GameState", 11.5f, 0, 200);
        state.AddComponent<OnTouch>();
        StateScript script = Dress(state.AddComponent<StateScript>());
        TutorialOver hints = Dress(state.AddComponent<TutorialOver>());
        Tutorial steps = Dress(state.AddComponent<Tutorial>());
        state.AddComponent<SphereCollider>().radius = 150;

        MainCamera(0, 0, 0).AddComponent<AudioSource>().playOnAwake = false;
        UnityEngine.Object.Instantiate(Resources.Load("Star")).name = "Star";

        GameObject hole = Make("Black_Hole", 11.5f, -20, 0);
        BlackHoleMovement movement = hole.AddComponent<BlackHoleMovement>();
        movement.start = new Vector3(11.5f, -20, 0);
        movement.end = new Vector3(11.5f, -9, 0);
        movement.speed = 20;
        // Made at the parent's world position, so its local position is zero; the scale of 3 is
        // set after parenting and, with the default 0.5 radius of the collider below, gives
        // Physics.Raycast an effective radius of 1.5.
        GameObject drop = Make("BlackHole", 11.5f, -20, 0, hole.transform);
        drop.transform.localScale = new Vector3(3, 3, 3);
        drop.AddComponent<Renderer>().material = Mat("Black Hole");
        drop.AddComponent<SphereCollider>();

        script.main_light = Make("Main Light", 0, 0, -30).transform;
        script.main_light.gameObject.AddComponent<Light>().intensity = 0.5f;
        script.explosion = Make("Explosion", 0, 0, 0).transform;
        script.explosion.gameObject.AddComponent<ParticleSystem>();
        script.planetHalo = Make("Planet Halo", 12, 5.5f, -3);
        script.planetHalo.AddComponent<Light>();

        // Both tutorial components start disabled; Dress has already filled their null textures
        // and skins, and the assignments below replace the image arrays in full.
        hints.enabled = false;
        hints.tutorialXmlSource = Resources.Load("TutorialXml") as TextAsset;
        hints.images = Enumerable.Range(1, 7).Select(i => Tex("Hint " + i)).ToArray();
        hints.BlackHole = hole.transform;
        hints.ScreenWidth = 1024;
        hints.ScreenHeight = 768;

        steps.enabled = false;
        steps.images = Enumerable.Range(1, 27).Select(i => Tex("Tutorial Step " + i)).ToArray();
        // Every step shares one rect, 500 wide at x = 262, which is (1024 - 500) / 2, so it sits
        // centred across a 1024-pixel width; images, rects and button positions hold 27 entries
        // each, while only 9 back-button positions are given.
        steps.ImageRects = Enumerable.Repeat(new Rect(262, 170, 500, 300), 27).ToArray();
        steps.ButtonPositions = Enumerable.Repeat(new Vector2(620, 410), 27).ToArray();
        steps.BackButtonPositions = Enumerable.Repeat(new Vector2(240, 410), 9).ToArray();
        steps.BlackHole = hole.transform;
    }

    static void Synthesiser()
    {
        // The camera at z = -10 faces +z toward the Synth sphere of radius 25 at z = 20; its
        // origin lies 30 units from the centre, outside the sphere, so Physics.Raycast can hit it.
        GameObject camera = MainCamera(0, 0, -10);
        ShowWave wave = Dress(camera.AddComponent<ShowWave>());
        wave.mat = Mat("Wave");
        Make("Touch", 0, 0, 0).AddComponent<OnTouch>();
        GameObject synth = Make("Synth", 0, 0, 20);
        // SiganlPlay receives the same Material instance as ShowWave, so both refer to one
        // material.
        Sphere<SiganlPlay>(synth, 25).mat = wave.mat;
        // Three looping sources on one object, added as Saw, Sine, Square;
        // GetComponent<AudioSource> and the audio property return the first, Saw.
        foreach (string tone in new[] { "Saw", "Sine", "Square" }) Sound(synth, "Music/Tones/" + tone, true);
    }
}
