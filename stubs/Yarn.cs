// Stand-in for Yarn Spinner's Unity runtime.
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Yarn.Unity;

/// <summary>Names a dialogue command.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class YarnCommandAttribute(string name) : Attribute
{
    public readonly string name = name;
}

/// <summary>A generated variable storage.</summary>
public interface IGeneratedVariableStorage { }

/// <summary>Variables in memory.</summary>
public class InMemoryVariableStorage : MonoBehaviour { }

/// <summary>Runs a node of Dialogue.yarn straight through.</summary>
public class DialogueRunner : MonoBehaviour
{
    /// <summary>
    /// Unlike Yarn Spinner, which runs a compiled project and waits on its line views before each
    /// next line, this stub reads the node's raw text and logs each plain line without waiting.
    /// </summary>
    public void StartDialogue(string nodeName)
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Dialogue.yarn")).Select(l => l.Trim()).ToArray();
        for (int i = Array.IndexOf(lines, "---", Array.IndexOf(lines, "title: " + nodeName)) + 1; lines[i] != "==="; i++)
        {
            if (lines[i].StartsWith("<<")) Command(lines[i][2..^2].Split(' ', StringSplitOptions.RemoveEmptyEntries));
            else if (lines[i] != "") Debug.Log(lines[i]);
        }
    }

    /// <summary>Calls a command; an instance one on the object named first.</summary>
    static void Command(string[] words)
    {
        MethodInfo method = Engine.objects.SelectMany(o => o.components).Select(c => c.GetType().Assembly).Distinct()
            .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods())
            .First(m => m.GetCustomAttribute<YarnCommandAttribute>()?.name == words[0]);
        int skip = method.IsStatic ? 1 : 2;
        object target = method.IsStatic ? null : Engine.objects.First(o => o.name == words[1]).components.First(method.DeclaringType.IsInstanceOfType);
        method.Invoke(target, method.GetParameters().Select((p, k) => Convert.ChangeType(words[k + skip], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }
}
