using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, builds its objects in code as scene loading would, and
/// can read the log the program writes.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    public void Dispose() => Console.SetOut(console);

    protected static GameObject Inactive(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        return gameObject;
    }

    /// <summary>
    /// A scene object with T: built inactive, set up, then activated.
    /// </summary>
    protected static T Make<T>(Action<T> setup = null, Transform parent = null) where T : Component
    {
        T component = Inactive(typeof(T).Name, parent).AddComponent<T>();
        setup?.Invoke(component);
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// Gives each empty GameObject and Text setting of the component an inactive object of its
    /// own, named after the setting, as the scene would.
    /// </summary>
    protected static void FillSettings(Component component)
    {
        foreach (var field in component.GetType().GetFields())
        {
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(component, Inactive(field.Name));
            else if (field.FieldType == typeof(Text))
                field.SetValue(component, Inactive(field.Name).AddComponent<Text>());
        }
    }

    /// <summary>
    /// The game's manager, signed in as a guest with the database ready.
    /// </summary>
    protected static GooglePlayManager SignInAsGuest()
    {
        GooglePlayManager manager = Make<GooglePlayManager>();
        manager.GuestLogin();
        manager.connectFireBaseForPattern();
        Assert.True(Engine.RunUntil(() => manager.reference != null));
        return manager;
    }

    /// <summary>
    /// A character on layer 10 with its view, body, effects, texts and controls.
    /// </summary>
    protected static CharacterEntity MakeCharacter(string name, bool isMine = true, int viewID = 0)
    {
        return Make<CharacterEntity>(c =>
        {
            GameObject body = c.gameObject;
            body.tag = "Player";
            body.layer = 10;
            PhotonView view = body.AddComponent<PhotonView>();
            view.isMine = isMine;
            view.viewID = viewID;
            body.AddComponent<Collider>();
            c.playerName = name;
            c.TempRigidbody = body.AddComponent<Rigidbody>();
            c.PlayerMoveObj = body.AddComponent<PlayerMove>();
            c.TelePortEffect = Child<ParticleSystem>(body, "TelePortEffect");
            c.GetItemEffect = Child<ParticleSystem>(body, "GetItemEffect");
            c.KillEffect = Child<ParticleSystem>(body, "KillEffect");
            c.Joystick = Child<Joystick>(body, "Joystick");
            c.CamPad = Child<Joystick>(body, "CamPad");
            FillSettings(c);
            c.KillHitText.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
            c.ItemText.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
        });
    }

    protected static T Child<T>(GameObject parent, string name) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Three characters, wears and helmets named by their index; only the first of each is
    /// unlocked by default. Each helmet model has a mesh child.
    /// </summary>
    protected static GameInstance MakeGameInstance()
    {
        return Make<GameInstance>(g =>
        {
            g.characters = new CharacterData[3];
            g.wears = new WearData[3];
            g.heads = new HeadData[3];
            for (int i = 0; i < 3; i++)
            {
                g.characters[i] = ScriptableObject.CreateInstance<CharacterData>();
                g.characters[i].isLock = i > 0;
                g.wears[i] = ScriptableObject.CreateInstance<WearData>();
                g.wears[i].name = "Wear" + i;
                g.wears[i].isLock = i > 0;
                g.heads[i] = ScriptableObject.CreateInstance<HeadData>();
                g.heads[i].name = "Head" + i;
                g.heads[i].isLock = i > 0;
                g.heads[i].modelObject = Engine.Prefab(new GameObject("Head" + i));
                Child<MeshRenderer>(g.heads[i].modelObject, "Mesh");
            }
        });
    }
}
