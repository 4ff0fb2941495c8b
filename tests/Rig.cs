using SmartFPController;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The player rig as the levels hold it: the player (tag Player) with its controller, the camera
/// (tag MainCamera) looking along +z from the origin with the Raycast object and the Hand below it,
/// the crosshair, the examine camera and the prompts, each a faded-out CanvasGroup with ES_UIFade.
/// </summary>
public sealed class Rig
{
    public const int Interact = 12, Hand = 11;
    public readonly GameObject Player, Camera, Hand_, Crosshair, ExamCam;
    public readonly ES_RaycastManager Raycast;

    public Rig(params string[] prompts)
    {
        Player = Make("Player", null, "Player");
        Player.transform.position = new Vector3(0, -1, 0);
        Player.AddComponent<CharacterController>();
        Player.AddComponent<FirstPersonController>();
        Player.AddComponent<SmartInputManager>();
        Camera = Make("PlayerCamera", Player, "MainCamera");
        Camera.transform.position = Vector3.zero;
        Camera.AddComponent<Camera>();
        Camera.AddComponent<AudioListener>();
        Camera.AddComponent<Blur>().enabled = false;
        var raycast = Make("Raycast", Camera, "Raycast");
        raycast.AddComponent<AudioSource>();
        Raycast = raycast.AddComponent<ES_RaycastManager>();
        Raycast.layerMaskInteract = 1 << Interact;
        Raycast.ExaminedReveal = new[] { Clip("reveal") };
        Raycast.CantExamine = Clip("cant");
        Raycast.handCam = Make("HandCamera", Camera).AddComponent<Camera>();
        Raycast.handCam.enabled = false;
        Hand_ = Make("Hand", Camera, "Hand", Hand);
        Hand_.transform.localPosition = new Vector3(0.3f, -0.3f, 0.4f);
        Hand_.AddComponent<BoxCollider>().size = Vector3.one * 0.05f;
        Hand_.GetComponent<BoxCollider>().isTrigger = true;
        Hand_.AddComponent<itemColide>();
        Crosshair = Make("Crosshair", null, "Crosshair");
        Crosshair.AddComponent<CanvasGroup>();
        Raycast.normal_Crosshair = Make("Normal", Crosshair);
        Raycast.interact_Crosshair = Make("Interact", Crosshair);
        ExamCam = Make("ExaminableCamera");
        ExamCam.AddComponent<Camera>();
        ExamCam.AddComponent<ES_ExamineRotation>().enabled = false;
        foreach (var p in new[] { "examineControls", "itemName", "examineIcon", "dropIcon" }) Prompt(p);
        Prompt("itemName").AddComponent<UnityEngine.UI.Text>();
        foreach (var p in prompts) Prompt(p);
    }

    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    public static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    /// <summary>A prompt by the name the scripts look up; the same one when asked again.</summary>
    public static GameObject Prompt(string name)
    {
        var prompt = GameObject.Find(name);
        if (prompt != null) return prompt;
        prompt = Make(name);
        prompt.AddComponent<CanvasGroup>().alpha = 0;
        prompt.AddComponent<ES_UIFade>();
        return prompt;
    }

    /// <summary>A solid box at a world position, with the renderer, filter and audio the scripts reach for.</summary>
    public static GameObject Box(string name, Vector3 position, int layer = 0, GameObject parent = null, float size = 0.3f)
    {
        var box = Make(name, parent, layer: layer);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = Vector3.one * size;
        box.AddComponent<MeshRenderer>();
        box.AddComponent<MeshFilter>().mesh = new Mesh();
        box.AddComponent<AudioSource>();
        return box;
    }

    /// <summary>An item on the Interact layer, with a Rigidbody and, unless told otherwise, its
    /// examinable copy under the examine camera.</summary>
    public ES_InteractObject Item(string name, Vector3 position, bool examinable = true)
    {
        var item = Box(name, position, Interact);
        item.AddComponent<Rigidbody>();
        var info = item.AddComponent<ES_InteractObject>();
        info.ItemName = name;
        info.canBePickedUp = true;
        if (examinable)
        {
            var holder = Make("Holder", ExamCam);
            holder.SetActive(false);
            var copy = Make("EVEYTHING", holder);
            copy.AddComponent<MeshFilter>();
            copy.AddComponent<MeshRenderer>();
            var settings = copy.AddComponent<ES_ExaminableObjectSettings>();
            settings.canZoom = true;
            settings.MaxZoom = 20;
            settings.MinZoom = 60;
            copy.SetActive(false);
            holder.SetActive(true);
            info.TargetExaminableObject = copy;
        }
        return info;
    }

    /// <summary>Puts an object in the hand as held, the way a pickup leaves it.</summary>
    public GameObject Hold(GameObject item)
    {
        item.transform.SetParent(Hand_.transform);
        item.transform.localPosition = Vector3.zero;
        item.layer = Hand;
        if (item.GetComponent<BoxCollider>() != null) item.GetComponent<BoxCollider>().isTrigger = true;
        return item;
    }

    /// <summary>Stands the player so that the camera looks at the target from one unit away.</summary>
    public void Aim(Vector3 target) => Player.transform.position = target + new Vector3(0, -1, -1);

    public static float Alpha(string prompt) => Prompt(prompt).GetComponent<CanvasGroup>().alpha;

    /// <summary>The object's AudioSource, with a clip named after it.</summary>
    public static AudioSource Sound(GameObject go)
    {
        var source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
        source.clip = Clip(go.name, 5);
        return source;
    }

    /// <summary>An Animation with a default clip, or with the clip by that name.</summary>
    public static Animation Anim(GameObject go, string clip = null, float length = 1)
    {
        var anim = go.AddComponent<Animation>();
        if (clip == null) anim.clip = new AnimationClip { length = length };
        else anim.AddClip(new AnimationClip { length = length }, clip);
        return anim;
    }

    /// <summary>A held item with the child that placing it moves to layer 8.</summary>
    public GameObject Held(string name)
    {
        var item = Box(name, Vector3.zero);
        Make("Part", item);
        return Hold(item);
    }

    /// <summary>Takes a bare item by that name in hand, lets a frame pass and presses E with it.</summary>
    public GameObject UseHeld(string name)
    {
        var item = Hold(Make(name));
        Engine.Step();
        Click(KeyCode.E);
        return item;
    }

    /// <summary>Takes an item in hand, aims at the spot and clicks.</summary>
    public void PlaceOn(GameObject spot, string held)
    {
        Held(held);
        Aim(spot.transform.position);
        Engine.Step();
        Click();
    }

    /// <summary>Points the free mouse at a world point, for the main camera looking along +z.</summary>
    public static void MouseAt(Vector3 p)
    {
        p -= UnityEngine.Camera.main.transform.position;
        float tan = Mathf.Sin(Mathf.PI / 6) / Mathf.Sin(Mathf.PI / 3);
        Input.mousePosition = new Vector3((0.5f + p.x / p.z / (2 * tan * Screen.width / Screen.height)) * Screen.width, (0.5f + p.y / p.z / (2 * tan)) * Screen.height, 0);
    }

    public static void Click(KeyCode key = KeyCode.Mouse0)
    {
        Input.Press(key);
        Engine.Step();
    }
}
