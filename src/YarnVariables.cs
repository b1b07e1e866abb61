using UnityEngine;
using Yarn.Unity;
using System.CodeDom.Compiler;

[GeneratedCode("YarnSpinner", "3.1.1.0")]
/// <summary>
/// A class that stores the values of the variables used in the
/// Yarn scripts in this project.
/// </summary>
public class YarnVariables : InMemoryVariableStorage, IGeneratedVariableStorage
{


	/// <summary>
	/// Creates a new <see cref="YarnVariables"/> object.
	/// </summary>
	public YarnVariables()
	{
	}
}
