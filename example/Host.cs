using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's part: loads the first scene and runs one frame for each typed command.
/// </summary>
public class Host
{
    public bool Quit { get; private set; }

    public Host(string persistentDataPath)
    {
        Engine.Reset(persistentDataPath);
        Application.quitting += () => Quit = true;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("start");
        Engine.Step();
    }

    public void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Command(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            Console.WriteLine("can't read '" + line + "': " + e.Message);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
    }

    private void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames - 1; i++)
                {
                    Engine.Step();
                }
                break;
            case "press":
                Press(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "tap":
                HexGrid grid = Board();
                if (grid == null)
                {
                    Console.WriteLine("no board in scene " + Engine.sceneName);
                    return;
                }
                grid.unsortedGrid[int.Parse(words[1])].OnPointerClick(new PointerEventData());
                break;
            case "key" when words.Length > 1 && words[1] == "escape":
                Engine.PressKey(KeyCode.Escape);
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("commands: wait S | press Component.Method [arg] | tap N | key escape | show | quit");
                return;
        }
        Engine.Step();
    }

    // Calls a public handler as a Button's or Toggle's listener does.
    private static void Press(string handler, string arg)
    {
        string[] parts = handler.Split('.');
        Type type = typeof(HexGameboard).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        Object target = type == null ? null : Object.FindObjectsOfType(type).FirstOrDefault();
        MethodInfo method = type == null ? null : type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        if (target == null || method == null)
        {
            Console.WriteLine("nothing to press: " + handler + " in scene " + Engine.sceneName);
            return;
        }
        // A button or toggle that can't be clicked calls nothing.
        Selectable[] controls = Object.FindObjectsOfType(typeof(Selectable)).Cast<Selectable>().Where(c => c.name == handler).ToArray();
        if (controls.Length > 0 && !controls.Any(c => c.interactable && c.enabled))
        {
            Console.WriteLine(handler + " is not interactable");
            return;
        }
        // A toggle takes its new state (flipped unless one is typed) and hands it to its listener.
        Toggle toggle = controls.OfType<Toggle>().FirstOrDefault();
        if (toggle != null)
        {
            toggle.isOn = arg == null ? !toggle.isOn : bool.Parse(arg);
            arg = toggle.isOn.ToString();
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(target, values);
    }

    /// <summary>
    /// The scene, each active Text, Toggle and Button in hierarchy order, then the board by rows.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder("scene: " + Engine.sceneName + "\n");
        foreach (GameObject root in Engine.Roots)
        {
            ShowTree(root.transform, text);
        }
        HexGrid grid = Board();
        if (grid != null)
        {
            // Rows top down as on screen: the grid starts at the bottom row.
            text.Append("board (cell:number):\n");
            foreach (IGrouping<int, HexItem> row in grid.unsortedGrid.GroupBy(item => item.cIndex.k).OrderBy(row => row.Key))
            {
                text.Append(" " + string.Concat(row.Select(item => " " + item.index + ":" + (item.block == null ? "." : item.block.Number.ToString()))) + "\n");
            }
        }
        return text.ToString();
    }

    private static HexGrid Board()
    {
        return (HexGrid)Object.FindObjectsOfType(typeof(HexGrid)).FirstOrDefault();
    }

    private static void ShowTree(Transform t, StringBuilder text)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy || go.GetComponent<Hexagon>() != null)
        {
            return;
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        Text label = go.GetComponent<Text>();
        if (button != null)
        {
            text.Append("Button " + go.name + (button.interactable ? "" : " (not interactable)") + "\n");
        }
        if (toggle != null)
        {
            text.Append("Toggle " + go.name + (toggle.isOn ? " [x]" : " [ ]") + "\n");
        }
        if (label != null)
        {
            text.Append("Text \"" + label.text + "\"\n");
        }
        for (int i = 0; i < t.childCount; i++)
        {
            ShowTree(t.GetChild(i), text);
        }
    }
}
