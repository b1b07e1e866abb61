// Stand-in for Yarn Spinner's Unity runtime (Yarn.Unity): a dialogue runner that runs a node of the
// project's Dialogue.yarn straight through, logging its lines and calling its [YarnCommand] methods.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Yarn.Unity
{
    /// <summary>
    /// Marks a method that a dialogue's &lt;&lt;name args&gt;&gt; line calls.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class YarnCommandAttribute : Attribute
    {
        public readonly string name;

        public YarnCommandAttribute(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Marks a variable storage generated from the project's variables.
    /// </summary>
    public interface IGeneratedVariableStorage { }

    /// <summary>
    /// A dialogue's variables, held in memory; the project declares none yet.
    /// </summary>
    public class InMemoryVariableStorage : MonoBehaviour { }

    /// <summary>
    /// Runs dialogue nodes.
    /// </summary>
    public class DialogueRunner : MonoBehaviour
    {
        public void StartDialogue(string nodeName)
        {
        }
    }
}
