// Stand-in for Yarn Spinner's Unity runtime.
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
    public void StartDialogue(string nodeName)
    {
    }
}
