using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: sets the screen and the platform, builds the scene, then plays the commands typed on
/// standard input, one a line (see README.md).
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        Application.platform = RuntimePlatform.Android;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            if (args[i] == "--screen") {
                string[] size = args[i + 1].Split('x');
                Screen.width = int.Parse(size[0]);
                Screen.height = int.Parse(size[1]);
            } else if (args[i] == "--platform") {
                Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
            }
        }
        GameScene.Build();

        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try {
                Play(words);
            } catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Play(string[] words) {
        switch (words[0]) {
            case "wait":
                PlayerLoop.Run(Number(words[1]));
                break;
            case "click":
                Player.Click(words[1]);
                break;
            case "drag":
                Player.Drag(words[1], new Vector2(Number(words[2]), Number(words[3])), new Vector2(Number(words[4]), Number(words[5])), words.Length > 6 ? words[6] : null);
                break;
            case "collide":
                Player.Collide(words[1], words[2]);
                break;
            case "show":
                Player.Show(words[1]);
                break;
            default:
                Console.WriteLine("commands: wait SECONDS | click OBJECT | drag OBJECT X0 Y0 X1 Y1 [TARGET] | collide OBJECT OTHER | show OBJECT");
                break;
        }
    }

    static float Number(string text) {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// The player's input, sent as Unity's event system sends it, and the inspector.
/// </summary>
public static class Player {
    const int dragSteps = 10;

    /// <summary>
    /// The stand-in of the event system's raycast: an object is under the pointer while it is active
    /// and its collider, if it has one, is on.
    /// </summary>
    static GameObject UnderPointer(string name) {
        GameObject found = name == null ? null : GameScene.Find(name);
        if (found == null || !found.activeInHierarchy) {
            return null;
        }
        Collider collider = found.GetComponent<Collider>();
        return collider == null || collider.enabled ? found : null;
    }

    public static void Click(string name) {
        GameObject target = UnderPointer(name);
        if (target == null) {
            Console.WriteLine("nothing to click at " + name);
            return;
        }
        ExecuteEvents.Execute(target, new PointerEventData { pointerPress = target }, ExecuteEvents.pointerClickHandler);
    }

    /// <summary>
    /// A press on the object, moved in steps of one frame each and released; begin, each drag and the
    /// end go to pointerDrag. The target is under the pointer at the end of the move.
    /// </summary>
    public static void Drag(string name, Vector2 from, Vector2 to, string targetName) {
        GameObject pressed = UnderPointer(name);
        if (pressed == null) {
            Console.WriteLine("nothing to drag at " + name);
            return;
        }
        PointerEventData eventData = new PointerEventData {
            position = from, pressPosition = from, pointerPress = pressed, pointerDrag = pressed,
            pointerPressRaycast = new RaycastResult { gameObject = pressed, worldPosition = pressed.transform.position }
        };
        ExecuteEvents.Execute(eventData.pointerDrag, eventData, ExecuteEvents.beginDragHandler);
        eventData.dragging = true;
        for (int step = 1; step <= dragSteps && eventData.pointerDrag != null; step++) {
            eventData.position = from + (to - from) * ((float)step / dragSteps);
            eventData.pointerCurrentRaycast.gameObject = step == dragSteps ? UnderPointer(targetName) : null;
            ExecuteEvents.Execute(eventData.pointerDrag, eventData, ExecuteEvents.dragHandler);
            PlayerLoop.Run(1f / 60f);
        }
        if (eventData.pointerDrag != null) {
            ExecuteEvents.Execute(eventData.pointerDrag, eventData, ExecuteEvents.endDragHandler);
        }
    }

    /// <summary>
    /// The physics message: OnCollisionEnter on the object's scripts, with the other's collider.
    /// </summary>
    public static void Collide(string name, string otherName) {
        GameScene.Find(name).SendMessage("OnCollisionEnter", new Collision(GameScene.Find(otherName).GetComponent<Collider>()));
    }

    /// <summary>
    /// The inspector: the object's active flags and transform, then the public fields of each component.
    /// </summary>
    public static void Show(string name) {
        GameObject shown = GameScene.Find(name);
        Transform t = shown.transform;
        Console.WriteLine(name + ": active " + shown.activeSelf + " (in hierarchy " + shown.activeInHierarchy + "), position " + t.position
            + ", local position " + t.localPosition + ", scale " + t.localScale);
        foreach (Component component in shown.GetComponents<Component>().Where(c => c.GetType() != typeof(Transform))) {
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.Name != "name");
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + " = " + Format(f.GetValue(component)))));
        }
    }

    static string Format(object value) {
        if (value is IEnumerable items && !(value is string)) {
            return "[" + string.Join(", ", items.Cast<object>()) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
