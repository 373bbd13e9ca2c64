// Unity's scenes, which can't be written here: each is built in code from the game's real classes and wired
// as the inspector would wire it. Missing art is a blank placeholder.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Enemy colliders go on this layer. The last line of Game stops it from colliding with the
    /// car's notCollide layer.
    /// </summary>
    public const int EnemyLayer = 9;

    /// <summary>Registers the scenes by build index.</summary>
    public static void Register()
    {
        // The order sets the build index: Preloader is 0, MenuScene is 1 and GameScene is 2.
        // Application.LoadLevel(int) indexes this list.
        Engine.AddScene("Preloader", Preloader);
        Engine.AddScene("MenuScene", Menu);
        Engine.AddScene("GameScene", Game);
    }

    /// <summary>
    /// The new GameObject enters the live world by itself. Setting parent keeps its world position,
    /// which is still zero here.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>Sets each unset field of the behaviour to a new child object of the field's name.</summary>
    static void Wire(MonoBehaviour b)
    {
        // Only public instance fields are filled. A field set before Wire is left alone, and so
        // are fields of any type other than GameObject, TweenPosition[] or a Component. A new
        // component that is a MonoBehaviour is wired in turn, so nested fields get filled too.
        foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(b) != null || !(f.FieldType == typeof(GameObject) || f.FieldType == typeof(TweenPosition[]) || f.FieldType.IsSubclassOf(typeof(Component)))) continue;
            var go = new GameObject(f.Name);
            go.transform.parent = b.transform;
            if (f.FieldType == typeof(GameObject)) f.SetValue(b, go);
            else if (f.FieldType == typeof(TweenPosition[])) f.SetValue(b, new[] { go.AddComponent<TweenPosition>() });
            else
            {
                // The field type is only known at run time, so the generic AddComponent is closed
                // over it by reflection.
                var c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null);
                f.SetValue(b, c);
                if (c is MonoBehaviour m) Wire(m);
            }
        }
    }

    static void Preloader()
    {
        var banner = Add<GUITexture>("banner");
        banner.gameObject.AddComponent<RandomizeColor>();
        Add<PreLoader>("PreLoader").banner = banner;
        Add<MainSetter>("MainSetter");
    }

    static void Menu()
    {
        // The MenuManager's unset fields become child objects named after them.
        Wire(Add<MenuManager>("MenuManager"));
        Add<TransitionManager>("TransitionManager");
        var selector = Add<PlatformSelector>("GooglePlayOnly");
        // Android with the Google store matches Application.platform, which is fixed at Android.
        selector.platform = RuntimePlatform.Android;
        selector.androidExtraInfo = AndroidStore.Google;
    }

    static void Game()
    {
        Add<Camera>("Camera");
        Add<Preferences>("Preferences");
        Wire(Add<SoundManager>("SoundManager"));
        Add<InputManager>("InputManager");
        var gui = Add<GUIManager>("GUIManager");
        Wire(gui);
        int i = 0;
        // DeclaredOnly limits this to GUIManager's seven GUITexture fields, all non-null after
        // Wire. Each gets a 90×60 rectangle 100 pixels to the right of the previous one, at x = 0,
        // 100, 200 and so on, so a tap at a given x hits at most one.
        foreach (var f in typeof(GUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            ((GUITexture)f.GetValue(gui)).pixelInset = new Rect(100 * i++, 0, 90, 60);
        Add<Main>("Main");
        var fading = Add<NGUIFading>("Fading");
        Wire(fading);
        Add<TransitionManager>("TransitionManager");

        var game = Add<GameManager>("GameManager");
        // Fading is set before Wire, so Wire keeps this object instead of creating another.
        game.fading = fading;
        game.dayRoadMat = RoadMaterial("day");
        game.nightRoadMat = RoadMaterial("night");
        game.rainRoadMat = RoadMaterial("rain");
        game.road = Add<Road>("Road");
        game.road.mesh = game.road.gameObject.AddComponent<MeshRenderer>();
        game.road.mesh.material = game.dayRoadMat;
        // The renderer is shared, so Show's road name follows whatever material the game puts on
        // it.
        game.roadRenderer = game.road.mesh;
        Wire(game);

        var level = Add<LevelManager>("LevelManager");
        // The order must follow PlayerType, because LevelManager.Start picks cars[(int)runCar].
        level.cars = new[] { Car("Lame"), Car("Swat"), Car("Lambo") };
        // Removing the shadow from the world leaves it as a template. It only appears through
        // Instantiate.
        level.shadow = Engine.Prefab(Add<Projetor>("Shadow"));
        // The pick-ups keep this order, with one pool each in LevelManager.
        level.pickUps = new[] { "Coin", "Sack", "Clock", "Gem1", "Gem2", "inv" }.Select(PickUp<PowerUp>).ToArray();
        level.enemy = (Enemy)PickUp<Enemy>("Enemy");
        // The first collider under the enemy is the sphere child added by PickUp.
        level.enemy.GetComponentsInChildren<Collider>()[0].gameObject.layer = EnemyLayer;
        level.piece = Add<RagDestruction>("Piece");
        level.piece.gameObject.AddComponent<Rigidbody>();
        // The rigidbody is added before the template is made, so every copied piece has one.
        Engine.Prefab(level.piece);
        // LevelManager is wired last, after the fields set above, so only the rest, such as the
        // display labels, is filled.
        Wire(level);
        Physics.IgnoreLayerCollision(EnemyLayer, level.cars[0].notCollide);
    }

    static Material RoadMaterial(string name)
    {
        // The texture name becomes, for example, "road_rain". Show prints this name.
        return new Material { name = name, mainTexture = new Texture { name = "road_" + name } };
    }

    static Player Car(string name)
    {
        var car = Add<Player>(name);
        car.controller = car.gameObject.AddComponent<CharacterController>();
        var scanner = Add<PlayerHitScanner>("Collider", car.transform);
        scanner.player = car;
        // The scanner's sphere sits on the car's collide layer. The physics ignores pairs only by
        // layer.
        scanner.gameObject.layer = car.collide;
        scanner.gameObject.AddComponent<SphereCollider>().radius = 1;
        car.colliderObject = scanner.gameObject;
        Add<Light>("HeadLightLeft", car.transform);
        Add<Light>("HeadLightRight", car.transform);
        Wire(car);
        // Wire runs before Prefab so the template is complete. Instantiate then copies the whole
        // hierarchy with references remapped.
        return Engine.Prefab(car);
    }

    static PowerUp PickUp<T>(string tag) where T : PowerUp, new()
    {
        var pickUp = Add<T>(tag);
        pickUp.controller = pickUp.gameObject.AddComponent<CharacterController>();
        pickUp.speedAcceleration = 20;
        var collider = Add<SphereCollider>(tag + "Collider", pickUp.transform);
        collider.radius = 1;
        // The tag goes on the collider child, not on the pick-up root. For example, the child
        // "CoinCollider" carries the tag "Coin".
        collider.gameObject.tag = tag;
        return Engine.Prefab(pickUp);
    }
}
