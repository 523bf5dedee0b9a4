// The scenes, built as plain GameObjects holding src/'s own components with their fields wired as a scene wires them.
// No game logic: art and sound are blank placeholders, and every result comes from src/.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers; every mask below is 1 &lt;&lt; layer, so Ground gives 64, PlayerLayer 128 and
    /// EnemyLayer 256.
    /// </summary>
    const int Ground = 6, PlayerLayer = 7, EnemyLayer = 8;

    /// <summary>
    /// Each builder only creates objects. EngineHost.Load runs it with Awake held back, then fills
    /// empty serialized arrays and lists and wakes everything made, so each field wired here is in
    /// place before any Awake. Build indices 4 to 7 all run Level and so get the same scene.
    /// </summary>
    public static void Register()
    {
        EngineHost.Register(0, Title);
        EngineHost.Register(9, () => Add<MobimientoEsenas>(Obj("Intro")));
        EngineHost.Register(1, Character);
        EngineHost.Register(2, House);
        EngineHost.Register(3, Map);
        for (int i = 4; i <= 7; i++) EngineHost.Register(i, Level);
        EngineHost.Register(8, End);
        // The only scene keyed by name; Host reaches it with "load DropdownSample".
        EngineHost.Register("DropdownSample", DropdownScene);
    }

    /// <summary>
    /// A parentless object's local position is its world position; an inactive object is switched
    /// off only after it is parented.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y);
        if (!active) g.SetActive(false);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, 0, 0, parent, active).AddComponent<T>();

    static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false, float offsetY = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
        return box;
    }

    static TextMeshProUGUI Text(string name, GameObject parent = null) => Add<TextMeshProUGUI>(name, parent);
    static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>The look sprites, named after their lists: 3 skins, 3 eyes, 3 clothes, 4 colours for each hair length.</summary>
    static void Looks(object target)
    {
        // Each list gets sprites named after it without its first two letters: sppelolargo gets
        // pelolargo0 to pelolargo3.
        foreach (var (list, count) in new[] { ("sppiel", 3), ("spojos", 3), ("spropa", 3), ("sppelolargo", 4), ("sppelomedio", 4), ("sppelocorto", 4) })
            Wire(target, list, Sprites(list.Substring(2), count));
    }

    static void Title()
    {
        Add<GameManager>(Obj("GameManager"));
        var sound = Obj("ControladorSondios");
        Add<AudioSource>(sound);
        Add<ControladorSondios>(sound);
        Add<MenuInicio>(Obj("MenuInicio"));
    }

    static void Character()
    {
        // The sliders, input field and previews each sit on their own root object; only their
        // references go to the menu.
        var menu = Add<MenuPersonalizacion>(Obj("MenuPersonalizacion"));
        menu.eyes = Add<Slider>("Eyes");
        menu.skin = Add<Slider>("Skin");
        menu.hairColor = Add<Slider>("HairColor");
        menu.inputField = Add<TMP_InputField>("Name");
        menu.impiel = Add<Image>("PreviewSkin");
        menu.imojos = Add<Image>("PreviewEyes");
        menu.imropa = Add<Image>("PreviewClothes");
        menu.impelolargo = Add<Image>("PreviewLongHair");
        menu.impelomedio = Add<Image>("PreviewMidHair");
        menu.impelocorto = Add<Image>("PreviewShortHair");
        menu.impestañas = Add<Image>("PreviewLashes");
        Looks(menu);
        Add<MenuInicio>(Obj("MenuInicio"));
    }

    static GameObject Panel(string name, GameObject parent = null) => Obj(name, 0, 0, parent, false);

    static void House()
    {
        var player = Obj("Player");
        player.tag = "Player";
        player.transform.localScale = new Vector3(5, 5.41666651f, 0.833333313f);
        // Only the house player has gravity turned off.
        Add<Rigidbody2D>(player).gravityScale = 0;
        Box(player, 0.2f, 0.2f);
        // Seven children in this order, each with a SpriteRenderer and an Animator; the tuples
        // below take skin, clothes, eyes, short, mid and long hair and lashes from indices 0 to 6.
        var parts = new[] { "Skin", "Clothes", "Eyes", "ShortHair", "MidHair", "LongHair", "Lashes" }.Select(n =>
        {
            var part = Obj(n, 0, 0, player);
            Add<SpriteRenderer>(part);
            return Add<Animator>(part);
        }).ToArray();
        var jugador = Add<Jugador>(player);
        jugador.plantas = Enumerable.Repeat(1, 10).ToArray();
        (jugador.skin, jugador.clothes, jugador.eyes, jugador.shorthair, jugador.midhair, jugador.longhair, jugador.lashes) =
            (parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6]);
        Add<InteraccionPersonaje>(player).menuUI = Panel("EPrompt");
        var skin = Add<Skinchanger>(player);
        skin.player = jugador;
        (skin.impiel, skin.imropa, skin.imojos, skin.impelocorto, skin.impelomedio, skin.impelolargo, skin.impestañas) =
            (parts[0].gameObject, parts[1].gameObject, parts[2].gameObject, parts[3].gameObject, parts[4].gameObject, parts[5].gameObject, parts[6].gameObject);
        // The character menu and this Skinchanger get sprite lists with the same names and counts
        // from Looks.
        Looks(skin);

        var datos = Add<ControladorDatosJuego>(Obj("ControladorDatosJuego"));
        var bedObject = Obj("Bed", -3, 0);
        Box(bedObject, 1, 1);
        var bed = Add<Bed>(bedObject);
        bed.menuBed = Panel("BedPanel");
        var flowerObject = Obj("Flowie", 0, 3);
        Box(flowerObject, 1, 1);
        var flowie = Add<FlowieDialogues>(flowerObject);
        flowie.menuUI = Panel("DialoguePanel");
        flowie.textoDialogo = Text("DialogueText", flowie.menuUI);
        var doorObject = Obj("Door", 0, -3);
        Box(doorObject, 1, 1);
        Add<door>(doorObject).controler = datos;

        var edicion = Add<MenuEdicion>(Obj("MenuEdicion"));
        edicion.menuUI = Panel("EditPanel");
        (edicion.ar, edicion.ab, edicion.izq, edicion.der) =
            (Add<Image>("ArrowUp", edicion.menuUI), Add<Image>("ArrowDown", edicion.menuUI), Add<Image>("ArrowLeft", edicion.menuUI), Add<Image>("ArrowRight", edicion.menuUI));
        var plantas = Add<MenuPlantasInteraccion>(Obj("MenuPlantasInteraccion"));
        plantas.menuUI = Panel("PotPanel");
        plantas.num = Text("Count", plantas.menuUI);

        var manager = Add<MenuManager>(Obj("MenuManager"));
        manager.menuUI = Panel("PausePanel");
        manager.menuEstadistics = Obj("Stats");
        manager.timeint = Text("Time", manager.menuEstadistics);
        manager.daysint = Text("Days", manager.menuEstadistics);
        manager.oxigenint = Text("Oxygen", manager.menuEstadistics);
        manager.misioncheckertest = Obj("MissionPanel");
        manager.misionesList = Text("Missions", manager.misioncheckertest);
        manager.misionchecker = Obj("MissionChecker");
        var checker = Add<MisionChecker>(manager.misionchecker);
        (checker.py, checker.menuManager, checker.menuplantas, checker.menuInteraccion) = (jugador, manager, edicion, plantas);

        var luz = Add<ControladorLuz>(Obj("ControladorLuz"));
        luz.luzGlobal = Add<Light2D>("GlobalLight");
        // Four light cycles in this order, each with its own colour.
        luz.lucespordia = new[]
        {
            new Luces { NombreCiclo = "Morning", luzDia = new Color(1, 0.8f, 0.6f) },
            new Luces { NombreCiclo = "Day", luzDia = new Color(1, 1, 1) },
            new Luces { NombreCiclo = "Evening", luzDia = new Color(1, 0.5f, 0.3f) },
            new Luces { NombreCiclo = "Night", luzDia = new Color(0.2f, 0.2f, 0.5f) }
        };

        // The pot is built like a scene object, then marked as a prefab so it and its children
        // stay out of the live scene; MenuEdicion and ControladorDatosJuego both get this one
        // template.
        var pot = Obj("Maceta");
        Add<SpriteRenderer>(pot);
        Box(pot, 1, 1);
        var skinPlanta = Add<SkinPlanta>(pot);
        // Each pot sprite array holds two sprites, the first named wet and the second dry.
        skinPlanta.spritesMacetaPlantada = new[] { new Sprite("potPlantedWet"), new Sprite("potPlantedDry") };
        skinPlanta.spritesMacetaSinPlanta = new[] { new Sprite("potEmptyWet"), new Sprite("potEmptyDry") };
        // Ten inactive plant children, Plant0 to Plant9, each half a unit above the pot with its
        // own sprite.
        skinPlanta.typesPlants = Enumerable.Range(0, 10).Select(i =>
        {
            var plant = Obj("Plant" + i, 0, 0.5f, pot, false);
            Add<SpriteRenderer>(plant).sprite = new Sprite("plant" + i);
            return plant;
        }).ToArray();
        var macetas = Add<Macetas>(pot);
        (macetas.plantaraudio, macetas.removeraudio, macetas.regaraudio) = (new AudioClip("plant"), new AudioClip("remove"), new AudioClip("water"));
        EngineHost.Prefab(pot);
        edicion.maceta = pot;
        datos.prefabMaceta = pot;
    }

    static void Map()
    {
        Add<MapaMenu>(Obj("MapaMenu")).Advertencia = Panel("Warning");
    }

    static GameObject SeedPrefab()
    {
        // One seed template for the level: a trigger box with nine inactive children Seed0 to
        // Seed8, marked as a prefab and handed to both the generation controller and the enemy.
        var seed = Obj("Semilla");
        Box(seed, 0.5f, 0.5f, true);
        var det = Add<DeteccionObjetos2DPlataformero>(seed);
        det.typesPlants = Enumerable.Range(0, 9).Select(i => Obj("Seed" + i, 0, 0, seed, false)).ToArray();
        det.Colcect = new AudioClip("collect");
        EngineHost.Prefab(seed);
        return seed;
    }

    static void Level()
    {
        var ground = Obj("Ground", 0, -1.5f);
        ground.layer = Ground;
        // At scale 1, the ground box spans x -100 to 100 and y -2 to -1.
        Box(ground, 200, 1);

        var player = Obj("Player", 0, -0.9f);
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.transform.localScale = new Vector3(4, 4, 2);
        Add<Rigidbody2D>(player);
        Box(player, 0.2f, 0.25f, false, 0.1f);
        var ply = Add<PlayerplatformLvl>(player);
        (ply.groundLayer, ply.EnemyLayer, ply.AtackRadius, ply.Retroceso) = (1 << Ground, 1 << EnemyLayer, 2, 3);
        ply.animator = Add<Animator>(player);
        ply.vidatxt = Text("Life");
        ply.dañopantalla = Panel("DamageScreen");
        // The axe is an inactive child 0.2 units along the player's local x axis.
        ply.hacha = Obj("Axe", 0.2f, 0, player, false);

        var doorObject = Obj("Door", -6, -0.5f);
        Box(doorObject, 1, 1);
        Add<DoorPlatformLvl>(doorObject).LetraE = Panel("DoorE");
        Add<Moco>(Obj("LetraE"));
        var tree = Obj("Tree", 4, -0.5f);
        Box(tree, 1, 1, true);
        Add<ArbolColectible>(tree).type = 2;

        var seed = SeedPrefab();
        var generacion = Add<ControladorGeneracion>(Obj("ControladorGeneracion"));
        // These fields are set by name through Wire: two seed points at x 8 and 14, the seed
        // template, a count of 3 and one weight per seed type.
        Wire(generacion, "puntos", new[] { Obj("SeedPointA", 8, -0.6f).transform, Obj("SeedPointB", 14, -0.6f).transform });
        Wire(generacion, "SemillaPrefab", seed);
        Wire(generacion, "cantidad", 3);
        // Nine weights, one for each of the nine seed children, adding up to 20 + 20 + 5 × 10 + 5
        // + 5 = 100.
        Wire(generacion, "probabilidadesPorTipo", new List<int> { 20, 20, 10, 10, 10, 10, 10, 5, 5 });

        var enemy = Obj("Enemy", 0, 0);
        enemy.layer = EnemyLayer;
        Add<Rigidbody2D>(enemy);
        Box(enemy, 0.5f, 0.25f);
        var en = Add<Enemy>(enemy);
        // The enemy's scale comes from the Enemy component's own x, y and z fields as they are
        // right after AddComponent.
        enemy.transform.localScale = new Vector3(en.x, en.y, en.z);
        (en.Personaje, en.Animator, en.SemillaPrefab, en.BitSound) = (1 << PlayerLayer, Add<Animator>(enemy), seed, new AudioClip("bite"));
        var area = Obj("AttackArea", 0, 0, enemy);
        Box(area, 1.2f, 0.3f, true);
        Add<AtackOfEnemy>(area).Personaje = 1 << PlayerLayer;
        // Marked as a prefab only after the attack area child exists, so the whole enemy tree
        // stays out of the live scene and serves as GeneradorEnemigos' template.
        EngineHost.Prefab(enemy);
        var zona = new ZonaDeGeneracion { nombreZona = "Street", puntosSuelo = new List<Transform> { Obj("EnemyPointA", 22, -0.55f).transform, Obj("EnemyPointB", 26, -0.55f).transform } };
        var generador = Add<GeneradorEnemigos>(Obj("GeneradorEnemigos"));
        Wire(generador, "zonas", new List<ZonaDeGeneracion> { zona });
        Wire(generador, "enemigoPrefab", enemy);
        // One live enemy at (18, -0.55). Cloning while the scene builds skips Awake, which Load
        // then runs with the rest. References into the enemy tree are remapped to the clone's own
        // parts, while objects outside it, such as the seed template, are kept.
        Object.Instantiate(enemy, new Vector3(18, -0.55f), Quaternion.identity);

        var stairs = Obj("Stairs", -3, -0.5f);
        Box(stairs, 1, 1, true);
        var escalera = Add<escaleras>(stairs);
        // UpperPlatform is a trigger box at y 2 and LowerPlatform a solid box at y 4, each 3 wide
        // and 0.3 high.
        escalera.arriba = new[] { Box(Obj("UpperPlatform", -3, 2), 3, 0.3f, true) };
        escalera.abajo = new[] { Box(Obj("LowerPlatform", -3, 4), 3, 0.3f) };

        var tiempo = Add<TiempoPlataformas>(Obj("TiempoPlataformas"));
        (tiempo.timeint, tiempo.timerestint, tiempo.warning) = (Text("TimeSpent"), Text("TimeLeft"), Text("Warning"));
        Add<MenuPausa>(Obj("MenuPausa")).menupausa = Panel("PausePanel");
        var camera = Add<movcamara>(Obj("Camera", 0, 0));
        camera.player = player.transform;
        // The camera gets the player's transform and an offset of one unit up.
        camera.offset = new Vector3(0, 1, 0);
    }

    static void End()
    {
        Add<MenuMuerteOWin>(Obj("MenuMuerteOWin"));
        Add<goback>(Obj("goback"));
    }

    static void DropdownScene()
    {
        var sample = Add<DropdownSample>(Obj("DropdownSample"));
        Wire(sample, "text", Text("Label"));
        Wire(sample, "dropdownWithoutPlaceholder", Add<TMP_Dropdown>("Dropdown"));
        var withPlaceholder = Add<TMP_Dropdown>("DropdownWithPlaceholder");
        // Only the dropdown with a placeholder starts at -1; the other keeps TMP_Dropdown's
        // default value.
        withPlaceholder.value = -1;
        Wire(sample, "dropdownWithPlaceholder", withPlaceholder);
    }
}
