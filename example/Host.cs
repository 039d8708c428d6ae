// The host: loads GameMenu, then reads commands one a line and drives the frames.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main stores the first argument as Scenes.domain, registers the scenes and loads scene 0, then
/// passes each input line to Execute until standard input ends. Execute splits a line into a
/// command, a name and the rest of the line. It reports unknown commands, keys and objects on
/// Engine.output and then goes on. A click runs as one Engine frame that calls Click, and show
/// prints the scene, the frame count, the active objects and the GUI labels.
/// </summary>
public static class Host
{
    static void Main(string[] args)
    {
        Scenes.domain = args.Length > 0 ? args[0] : "";
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>Runs one command: frames N, key NAME, click NAME, type NAME TEXT, show.</summary>
    public static void Execute(string line)
    {
        // A count of 3 keeps everything after the second word as one part, spaces included, so
        // "type UsernameInput Rhino Rider" sets the text "Rhino Rider".
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "frames":
                // A missing or unparsable count leaves n at 0, and a negative one fails the loop
                // test, so neither runs any frame.
                int.TryParse(arg, out int n);
                for (int i = 0; i < n; i++) Engine.Frame();
                break;
            case "key":
                // The match ignores case, so "space" gives KeyCode.Space; numeric strings such as
                // "32" also parse as enum values.
                if (Enum.TryParse(arg, true, out KeyCode key)) Engine.PressKey(key);
                else Engine.output.WriteLine("unknown key: " + arg);
                break;
            case "click":
                var target = GameObject.Find(arg);
                if (target == null) Engine.output.WriteLine("no active object named " + arg);
                else Engine.Frame(() => Click(target));
                break;
            case "type":
                var input = GameObject.Find(arg)?.GetComponent<TMP_InputField>();
                if (input == null) Engine.output.WriteLine("no input field named " + arg);
                else input.text = parts.Length > 2 ? parts[2] : "";
                break;
            case "show":
                Show();
                break;
            default:
                Engine.output.WriteLine("unknown command: " + parts[0]);
                break;
        }
    }

    // The pointer goes down and up on the object, then its button is clicked, as the event system does.
    static void Click(GameObject target)
    {
        var data = new PointerEventData();
        // Only enabled behaviours count, and the list is taken once, before any handler runs.
        var handlers = target.GetComponents<MonoBehaviour>().Where(b => b.enabled).ToList();
        // clickSound is a pointer-down handler, so clicking CreateButton plays its clip before the
        // button's onClick runs createButton.
        foreach (var h in handlers.OfType<IPointerDownHandler>()) Engine.Guard(() => h.OnPointerDown(data));
        foreach (var h in handlers.OfType<IPointerUpHandler>()) Engine.Guard(() => h.OnPointerUp(data));
        var button = target.GetComponent<Button>();
        if (button != null && button.enabled) Engine.Guard(button.onClick.Invoke);
    }

    static void Show()
    {
        var o = Engine.output;
        o.WriteLine("-- " + Engine.loadedSceneName + ", frame " + Engine.frameCount);
        foreach (var go in Engine.ActiveObjects)
        {
            // TMP_Text is read first, so an object with both components shows that text;
            // world-space TextMeshPro bubbles count as TMP_Text.
            string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
            // An object is listed if it has a tag or any text; an untagged object without text is
            // skipped.
            if (go.tag == "Untagged" && text == null) continue;
            o.WriteLine(go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + " " + go.transform.position + (text == null ? "" : ": " + text));
        }
        foreach (var label in Engine.guiLabels) o.WriteLine("GUI: " + label);
    }
}
