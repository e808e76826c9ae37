// The engine player's part and no more: hands the build's scenes to the engine stand-in, loads
// scene 0, then runs one typed command a line from standard input, with a frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start must run before Run, since Run's lookups and frames need Engine.scenes set and a scene
/// loaded.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        // The loop ends when input runs out or once Application.Quit has set Engine.quit. A
        // command that throws only prints the exception's type and message, and the next line is
        // still read.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception error) { Console.WriteLine(error.GetType().Name + ": " + error.Message); }
        }
    }

    public static void Start()
    {
        Engine.scenes = Scenes.All;
        // LoadLevel only records the index. The scene is built, and its Awake, OnEnable, Start and
        // Update calls run, inside the Frame that follows.
        Application.LoadLevel(0);
        Engine.Frame();
    }

    /// <summary>Runs one command: Type.Method [argument], Type.field value, click NAME, wait SECONDS or show; then a frame.</summary>
    public static void Run(string line)
    {
        // A count of 2 keeps everything after the first space as one argument, so a colour such as
        // 1,0,0,1 stays whole.
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : null;
        // For wait, the seconds become frames of Engine.Step game time. For example, wait 0.2
        // gives Math.Round(0.2 / 0.02) = 10 frames, and the frame after every command makes 11.
        if (words[0] == "show") Engine.Show();
        else if (words[0] == "wait")
            for (int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.Step); frames > 0; frames--) Engine.Frame();
        else if (words[0] == "click")
        {
            // Only a button on an object active in the hierarchy, whose name equals the argument
            // exactly, can be clicked.
            var button = Engine.Active.OfType<Button>().FirstOrDefault(b => b.name == argument);
            if (button == null) Console.WriteLine("No active button " + argument);
            else button.onClick.Invoke();
        }
        else Call(words[0].Split('.'), argument);
        // Skipped when the command throws, as Frame is not in the try.
        Engine.Frame();
    }

    static void Call(string[] target, string argument)
    {
        // A target without exactly one dot finds nothing. Objects are searched in creation order,
        // so of two matching components the earlier-made one wins.
        var component = target.Length == 2 ? Engine.Active.FirstOrDefault(c => c.GetType().Name == target[0]) : null;
        // Private methods count too. A method is tried before a field of the same name.
        var method = component?.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var field = component?.GetType().GetField(target[1]);
        // Every parameter gets the same argument text, so a method without parameters ignores it.
        // DoNotWrapExceptions lets Main print the method's own exception.
        if (method != null)
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select(p => Parse(argument, p.ParameterType)).ToArray(), null);
        else if (field != null) field.SetValue(component, Parse(argument, field.FieldType));
        else Console.WriteLine("Nothing found for " + string.Join(".", target));
    }

    static object Parse(string text, Type type)
    {
        // A missing argument for a value-type parameter makes Convert.ChangeType throw.
        if (type != typeof(Color)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        // Expects r,g,b,a: fewer than four numbers throw, and extra ones are ignored.
        var parts = text.Split(',').Select(part => float.Parse(part, CultureInfo.InvariantCulture)).ToArray();
        return new Color(parts[0], parts[1], parts[2], parts[3]);
    }
}
